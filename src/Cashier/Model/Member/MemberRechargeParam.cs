namespace Cashier.Model.Member
{
    /// <summary>
    /// rechargeSchemeId and rechargeRuleId are two separate fields despite sharing one summary, and
    /// each is sent on its own.
    /// </summary>
    public class MemberRechargeParam
    {
        /// <summary>
        /// 充值规则id
        /// </summary>
        public long rechargeSchemeId { get; set; }
        /// <summary>
        /// 充值规则id
        /// </summary>
        public long rechargeRuleId { get; set; }
        /// <summary>
        /// 充值金额
        /// </summary>
        public decimal amount { get; set; }
        /// <summary>
        /// 赠送金额  前端输入
        /// </summary>
        public decimal giveAmount { get; set; }
        /// <summary>
        /// 会员id
        /// </summary>
        public long memberId { get; set; }
        /// <summary>
        /// 支付方式id
        /// </summary>
        public long payMethodId { get; set; }
        /// <summary>
        /// 支付名称
        /// </summary>
        public string payMethodName { get; set; }
        /// <summary>
        /// 支付方式标志 1.WeChat 2.Ali 3.  5会员余额 56强制会员余额支付
        /// 对应后面的平台不同来路 之前来源为M
        /// </summary>
        public string payMethodSign { get; set; }
        /// <summary>
        /// 创建时间
        /// </summary>
        public string createDate { get; set; }
        /// <summary>
        /// 订单编号
        /// </summary>
        public string orderNo { get; set; }
        /// <summary>
        /// These three strings are passed through unchanged. This class neither fills nor checks
        /// them.
        /// </summary>
        public string payTypeConvert { get; set; }
        public string terminalTrace { get; set; }
        public string terminalTime { get; set; }
    }
}
