namespace Product.Model.Pack
{
    /// <summary>
    /// 销售属性, as the product's weightWay stores it: 1 散装 (sold by weight); a counted product
    /// stores 0.
    /// </summary>
    public enum SaleAttribute
    {
        /// <summary>
        /// 散装
        /// </summary>
        Bulk = 1
    }
}
