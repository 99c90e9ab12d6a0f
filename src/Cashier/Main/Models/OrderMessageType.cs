namespace Cashier.Main.Models
{
    /// <summary>
    /// 顶部消息通知类型
    /// </summary>
    public enum OrderMessageType
    {
        /// <summary>
        /// 系统消息
        /// </summary>
        System,
        /// <summary>
        /// 外卖/自提新订单
        /// </summary>
        OrderMessage,
        /// <summary>
        /// 退款订单
        /// </summary>
        OrderRefundMessage,
        /// <summary>
        /// 第三方订单
        /// </summary>
        ThirdOrder,
        /// <summary>
        /// 分享付订单
        /// </summary>
        SharePayOrder,
        /// <summary>
        /// 挂单待支付完成
        /// </summary>
        PendingPayComplate,
        /// <summary>
        /// 服务市场
        /// </summary>
        ServiceMark,
        /// <summary>
        /// 点餐数量
        /// </summary>
        OrderFoodNum
    }
}
