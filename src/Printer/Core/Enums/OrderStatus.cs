namespace Printer.Core.Enums
{
    /// <summary>
    /// 订单状态，值与订单的 orderStatus 字段一致（0 为退款成功）
    /// </summary>
    public enum OrderStatus
    {
        /// <summary>
        /// 已退款
        /// </summary>
        Refunded = 0
    }
}
