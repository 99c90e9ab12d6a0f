namespace Cashier.Main.ViewModels.DataView
{
    /// <summary>
    /// 商品排行筛选的商品类型，按名称（ToString）作为 productType 发送
    /// </summary>
    public enum ProductType
    {
        /// <summary>
        /// 标准商品
        /// </summary>
        COMMON,
        /// <summary>
        /// 非标商品
        /// </summary>
        UNCOMMON,
        /// <summary>
        /// 组合商品
        /// </summary>
        BINDING
    }
}
