namespace Infrastructure.DTO.Product
{
    /// <summary>
    /// 指定父商品绑定的子商品集合
    /// </summary>
    public class ContactedProductDto
    {
        /// <summary>
        /// 关联关系
        /// </summary>
        public PosProductContactDto? Contact { get; set; }
        /// <summary>
        /// 子商品
        /// </summary>
        public PosProductModelDto? Product { get; set; }
    }
}
