namespace Product.Infrastructure.Enums
{
    /// <summary>
    /// 商品类型
    /// </summary>
    public enum ProductTypeEnum
    {
        /// <summary>
        /// 全部类型
        /// </summary>
        All,
        /// <summary>
        /// 标品
        /// </summary>
        Standard,
        /// <summary>
        /// 称重
        /// </summary>
        Weight,
        /// <summary>
        /// 计数
        /// </summary>
        Count,
        /// <summary>
        /// 组合商品
        /// </summary>
        PackingProduct,
        /// <summary>
        /// 服务商品
        /// </summary>
        Service = 5,
        // Another spelling the callers use for the weighed type.
        Weigh = Weight
    }
}
