namespace Infrastructure.Enums
{
    /// <summary>
    /// 商品排序类型
    /// </summary>
    public enum ProductSortType
    {
        /// <summary>
        /// 条码升序
        /// </summary>
        BarcodeAsc,

        /// <summary>
        /// 价格升序
        /// </summary>
        PriceAsc,

        /// <summary>
        /// 创建时间降序
        /// </summary>
        CreateTimeDesc,
        DEFAULT
    }
}
