namespace Infrastructure.DTO.Product
{
    /// <summary>
    /// 指定父商品绑定的子商品集合(组合商品或者是促销商品集合)
    /// </summary>
    public class ChildrenContactedProductDto
    {
        /// <summary>
        /// 父商品编号
        /// </summary>
        public long ParentId { get; set; }

        /// <summary>
        /// 指定父商品绑定的子商品集合
        /// </summary>
        public List<ContactedProductDto>? Children { get; set; }

        /// <summary>
        /// 附加商品
        /// </summary>
        public List<PosProductModelDto>? SaleChildrenProduct { get; set; }
    }
}
