namespace Product.Model.Pack
{
    /// <summary>
    /// 销售属性，即商品 weightWay 保存的值：1 散装（按重量售卖）；
    /// 计件商品保存 0
    /// </summary>
    public enum SaleAttribute
    {
        /// <summary>
        /// 散装
        /// </summary>
        Bulk = 1
    }
}
