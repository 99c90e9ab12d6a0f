namespace Cashier.Dtos.Pay
{
    /// <summary>
    /// Gateway payment reply. return_code, result_code and the other base fields come from
    /// PayResBaseDto. Every amount here (total_fee, refund_fee, receipt_fee, order_amount,
    /// final_amount) is a string, so callers must parse it and handle an empty or missing value
    /// themselves. experience and score are plain ints, so an absent value reads as 0 and cannot be
    /// told apart from a real zero. terminal_trace and terminal_time also exist on PayResultDataDto
    /// as separate properties, and nothing here keeps the two copies equal. pay_type carries the
    /// text codes listed on it, while SymeDorOrderFlowDto.PaymentType uses numeric codes.
    /// </summary>
    public class ResponsePayDto: PayResBaseDto
    {
        /// <summary>
        /// 支付方式
        /// 微信：WECHAT，支付宝：ALIPAY，会员余额：VIPBALCDE，内管E卡：INGUANE，e购卡：EPLUS
        /// </summary>
        public string pay_type { get; set; }
        /// <summary>
        /// 商户名称
        /// </summary>
        public string merchant_name { get; set; }
        /// <summary>
        /// 商户号
        /// </summary>
        public string merchant_no { get; set; }
        /// <summary>
        /// 终端号
        /// </summary>
        public string terminal_id { get; set; }
        /// <summary>
        /// 商户订单号
        /// </summary>
        public string terminal_trace { get; set; }
        /// <summary>
        /// 商户交易时间
        /// </summary>
        public string terminal_time { get; set; }
        /// <summary>
        /// 总金额
        /// </summary>
        public string total_fee { get; set; }
        /// <summary>
        /// 退款金额
        /// </summary>
        public string refund_fee { get; set; }
        /// <summary>
        /// 交易完成时间
        /// </summary>
        public string end_time { get; set; }
        /// <summary>
        /// 商户交易单号
        /// </summary>
        public string out_trade_no { get; set; }
        /// <summary>
        /// LC第三方平台交易订单号
        /// </summary>
        public string channel_order_no { get; set; }
        /// <summary>
        /// LC第三方平台现金交易流水号
        /// </summary>
        public string channel_trade_no { get; set; }
        /// <summary>
        /// 交易状态
        /// </summary>
        public string trade_state { get; set; }
        /// <summary>
        /// 用户Id
        /// </summary>
        public string user_id { get; set; }
        /// <summary>
        /// 附加信息
        /// </summary>
        public string attach { get; set; }
        /// <summary>
        /// 实收金额
        /// </summary>
        public string receipt_fee { get; set; }
        /// <summary>
        /// 第三方平台交易流水号
        /// </summary>
        public string pay_trace { get; set; }
        /// <summary>
        /// 交易时间
        /// </summary>
        public string pay_time { get; set; }
        /// <summary>
        /// 厂商应答码
        /// </summary>
        public string pay_status_code { get; set; }
        /// <summary>
        /// 厂商应答码描述信息
        /// </summary>
        public string pay_status_msg { get; set; }
        /// <summary>
        /// 退款交易单号
        /// </summary>
        public string out_refund_no { get; set; }
        /// <summary>
        /// 原交易单号
        /// </summary>
        public string orig_trade_no { get; set; }
        /// <summary>
        /// 优惠券列表
        /// 仅限于灵动卡使用
        /// </summary>
        public string coupon_list { get; set; }
        /// <summary>
        /// 订单总金额
        /// </summary>
        public string order_amount { get; set; }
        /// <summary>
        /// 灵动卡综合支付交易的实际成功交易金额
        /// </summary>
        public string final_amount { get; set; }
        /// <summary>
        /// 平台交易号
        /// </summary>
        public string final_no { get; set; }
        /// <summary>
        /// 综合支付交易的交易单号
        /// </summary>
        public string trade_no { get; set; }
        /// <summary>
        /// 综合支付平台交易订单号
        /// </summary>
        public string cy_terminal_trace { get; set; }
        /// <summary>
        /// 综合支付平台交易订单的交易时间
        /// </summary>
        public string cy_terminal_time { get; set; }
        /// <summary>
        /// 经验值
        /// </summary>
        public int experience { get; set; }
        /// <summary>
        /// 积分
        /// </summary>
        public int score { get; set; }
        /// <summary>
        /// 会员账户单号
        /// </summary>
        public string memberOutTradeNo { get; set; }
    }
}
