namespace Infrastructure.DTO.Product
{
    /// <summary>
    /// 商品AI数据映射关系
    /// </summary>
    public class ProductAIDto
    {
        /// <summary>
        /// 商品ID
        /// </summary>
        public long ProductId { get; set; }
        /// <summary>
        /// 规格ID
        /// </summary>
        public long SpecId { get; set; }
        /// <summary>
        /// 是否标记用于AI学习JSON
        /// </summary>
        public int learn { get; set; }
    }
}
