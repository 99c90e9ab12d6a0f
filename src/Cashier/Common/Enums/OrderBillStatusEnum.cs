namespace Cashier.Common.Enums
{
    /// <summary>
    /// 支付流水的支付状态码（PayStatusCode），与 FlowPayStatus 的值一致
    /// </summary>
    public enum OrderBillStatusEnum
    {
        /// <summary>
        /// 待支付
        /// </summary>
        PayWaiting = 0
    }
}
