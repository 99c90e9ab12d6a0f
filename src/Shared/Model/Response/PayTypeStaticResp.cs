namespace Shared.Model.Response
{
    /// <summary>
    /// payModel holds the numeric code and payModelName its label, while payType is a string code.
    /// paymentAmt and paidAmt are separate fields, neither computed here.
    /// </summary>
    public class PayTypeStaticResp
    {
        /// <summary>
        /// 会员账户余额抵扣总额
        /// </summary>
        public decimal memberAmt { get; set; }
        /// <summary>
        /// 实际支付金额
        /// </summary>
        public decimal paidAmt { get; set; }
        /// <summary>
        /// 收款方式（1=线下，2=线上，3=POS，4=账户余额)
        /// </summary>
        public int payModel { get; set; }
        /// <summary>
        /// 收款方式名称 (1=线下，2=线上，3=POS，4=账户余额) 
        /// </summary>
        public string payModelName { get; set; }
        /// <summary>
        /// 支付方式
        /// </summary>
        public string payType { get; set; }
        /// <summary>
        /// 支付方式名称
        /// </summary>
        public string  payTypeName { get; set; }
        /// <summary>
        /// 应支付金额	
        /// </summary>
        public decimal paymentAmt { get; set; }
        /// <summary>
        /// 支付笔数	
        /// </summary>
        public int paymentNum { get; set; }
        /// <summary>
        /// 退款金额
        /// </summary>
        public decimal refundAmt { get; set; }

    }
}
