namespace Order.Main.Models.TakeOrder
{
    /// <summary>
    /// 支付流水
    /// </summary>
    public class PaymentFlowItem
    {
        /// <summary>
        /// 支付时间
        /// </summary>
        public string PayTime { get; set; }

        /// <summary>
        /// 支付方式
        /// </summary>
        public string PmSignName { get; set; }

        /// <summary>
        /// 支付金额
        /// </summary>
        public decimal PaidAmt { get; set; }

        /// <summary>
        /// 收款单号
        /// </summary>
        public string PayFlowNo { get; set; }
    }
}
