namespace Product.Infrastructure.Enums
{
    /// <summary>
    /// 出入库类型字典的业务模式（businessMode）
    /// </summary>
    public enum BusinessMode
    {
        /// <summary>
        /// 批量出入库
        /// </summary>
        BATCH_IN_OUT_OfFICE = 2
    }
}
