namespace Cashier.Common
{
    /// <summary>
    /// 外卖订单状态（接单流程），值为服务端状态码
    /// </summary>
    public enum OrderTakeStatus
    {
        /// <summary>
        /// 待接单
        /// </summary>
        WaitTake = 1,
        /// <summary>
        /// 待备货
        /// </summary>
        WaitPrep = 2,
        /// <summary>
        /// 待配送/待自提
        /// </summary>
        WaitSend = 3,
        /// <summary>
        /// 已完成
        /// </summary>
        COMPLETED = 4,
        /// <summary>
        /// 已取消
        /// </summary>
        Canceled = 5,
        /// <summary>
        /// 配送中
        /// </summary>
        Dispatched = 6
    }
}
