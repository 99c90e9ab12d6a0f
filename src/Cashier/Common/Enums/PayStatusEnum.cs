namespace Cashier.Common.Enums
{
    /// <summary>
    /// 订单支付状态: 1已支付,2未支付(已接单),3申请退款,4已退款
    /// </summary>
    public enum PayStatusEnum
    {
        /// <summary>
        /// 已支付
        /// </summary>
        Payment = 1,

        /// <summary>
        /// 已退款
        /// </summary>
        PaymentReturn = 4
    }
}
