namespace Shared.Model.Response
{
    /// <summary>
    /// Several members share a description: memberPayAmt and memberPaymentAmt, cashPaymentAmt and
    /// paidAmt, onlinePaymentAmt and onlinePaidAmount, offlinePaymentAmt and cashPaidAmount. Each
    /// binds its own field and stays 0 when missing, so check which one the reply fills.
    /// </summary>
    public class PayAmountStaticResp
    {
        /// <summary>
        /// 现金实付
        /// </summary>
        public decimal cashPaymentAmt { get; set; }
        /// <summary>
        /// 优惠取额（折扣金额)
        /// </summary>
        public decimal discAmt { get; set; }
        /// <summary>
        /// 会员储值支付
        /// </summary>
        public decimal memberPayAmt { get; set; }
        /// <summary>
        /// 会员储值支付
        /// </summary>
        public decimal memberPaymentAmt { get; set; }
        /// <summary>
        /// 线上实付金额
        /// </summary>
        public decimal onlinePaymentAmt { get; set; }
        /// <summary>
        /// 线下实付金额
        /// </summary>
        public decimal offlinePaymentAmt { get; set; }
        /// <summary>
        /// 实收金额
        /// </summary>
        public decimal paymentAmt { get; set; }
        /// <summary>
        /// 总笔数
        /// </summary>
        public int paymentNum { get; set; }
        /// <summary>
        /// 订单退还金额
        /// </summary>
        public decimal refundAmt { get; set; }
        /// <summary>
        /// 现金实付
        /// </summary>
        public decimal paidAmt { get; set; }
        /// <summary>
        /// 线上实付金额
        /// </summary>
        public decimal onlinePaidAmount { get; set; }
        /// <summary>
        /// 线下实付金额
        /// </summary>
        public decimal cashPaidAmount { get; set; }
        /// <summary>
        /// 团购核销金额
        /// </summary>
        public decimal groupBuyPaymentAmt { get; set; }
        /// <summary>
        /// 团购核销数量
        /// </summary>
        public decimal groupBuyPaidAmount { get; set; }
    }
}
