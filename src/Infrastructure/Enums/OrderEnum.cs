namespace Infrastructure.Enums
{
    /// <summary>
    /// 订单类型
    /// </summary>
    public enum OrderEnum
    {
        /// <summary>
        /// 初始化类型
        /// </summary>
        None = 1,
        /// <summary>
        ///  调拨
        /// </summary>
        StockIn = 2,
        /// <summary>
        /// 调出
        /// </summary>
        StockOut = 3,
        /// <summary>
        /// 报损报废
        /// </summary>
        StockWaste = 4,
        /// <summary>
        /// 采购
        /// </summary>
        Product = 5,

    }
}
