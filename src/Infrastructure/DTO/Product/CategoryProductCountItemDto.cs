namespace Infrastructure.DTO.Product
{
    /// <summary>
    ///  商品分类商品数量
    /// </summary>
    public class CategoryProductCountItemDto
    {
        /// <summary>
        /// 分类的编号
        /// </summary>
        public long CategoryId { get; set; }
        /// <summary>
        /// 分类下的商品编号
        /// </summary>
        public string CategoryNo { get; set; }
        /// <summary>
        /// 分类名称
        /// </summary>
        public string CategoryName { get; set; }
        /// <summary>
        /// 商品分类路径
        /// </summary>
        public string CategoryPath { get; set; }

        /// <summary>
        /// 分类级数  1,2,3
        /// </summary>
        public int Level { get; set; }

        /// <summary>
        /// 父分类编号
        /// </summary>
        public long ParentId { get; set; }
        /// <summary>
        /// 分类下商品数量
        /// </summary>
        public int ProductCount { get; set; }
    }
}
