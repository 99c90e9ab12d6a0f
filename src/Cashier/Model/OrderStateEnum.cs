namespace Cashier.Model
{
    /**
     * 订单状态
     */
    public enum OrderStateEnum
    {
        /// <summary>
        /// Uploaded is 0, so a default-valued state reads as Uploaded.
        /// </summary>
        Uploaded,
        Hang,//"hang"挂单
        Payed,//"payed"支付完成。
        Paying,//“paying”正在支付。
        Vertifying//"vertifying"正在核销
    };
}
