namespace Infrastructure.DTO.Product
{
    /// <summary>
    ///  商品分类节点信息
    /// </summary>
    public class CategoryNodeInfoDto : ProductBase
    {
        /// <summary>
        /// 节点Id
        /// </summary>
        public long? NodeId { get; set; }
        /// <summary>
        /// 节点名称
        /// </summary>
        public string? NodeName { get; set; }
        /// <summary>
        /// 包含的子节点
        /// </summary>
        public List<CategoryNodeInfoDto>? ChildNodes { get; set; }
    }
}
