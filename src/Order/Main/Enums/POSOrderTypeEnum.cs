namespace Order.Main.Enums
{
    /// <summary>
    /// 外卖订单统计的订单类型，与订单筛选的 OrderType 一致：1 销售单，2 退款单
    /// </summary>
    public enum POSOrderTypeEnum
    {
        /// <summary>
        /// 销售单（状态不为 0）
        /// </summary>
        UNCOMPLETED = 1,

        /// <summary>
        /// 退款单（状态为 0）
        /// </summary>
        COMPLETED = 2,
    }
}
