namespace Cashier.Dtos.Order
{
    /// <summary>
    /// One payment against an order. An order can hold several of these in
    /// LsOrderEntityDto.OrderFlows. PaidAmt is PaymentAmt minus DiscAmt and should match the paid
    /// amount the gateway reports: paying 50 with a payment discount of 5 gives PaidAmt 45.
    /// ChangeAmt is kept apart from PaidAmt. PayType is a text code, while PaymentType holds
    /// numeric codes as strings, for example "12" for WeChat Pay. BusinessDate can fall on the day
    /// before the calendar date, so group by it rather than by PayTime when reporting by day.
    /// </summary>
    public class SymeDorOrderFlowDto : OrderBaseEntityDto
    {
        /// <summary>
        /// 业务时间 == 统计日期 每天早上凌晨0:00:00前下单的订单为前一天，营业时间内凌晨0:00:00后的订单为下一天
        /// </summary>
        public string BusinessDate { get; set; }

        /// <summary>
        /// 订单号
        /// </summary>
        public string OrderNo { get; set; }

        /// <summary>
        /// 超值通通联LCPAY 商户号
        /// </summary>
        public string LcPayMerchantNo { get; set; }

        /// <summary>
        /// 超值通通联LCPAY 终端号
        /// </summary>
        public string LcPayTerminalNo { get; set; }

        /// <summary>
        /// 商户交易单号
        /// LCPAY支付返回
        /// 通联外部订单编号（收银端外部系统订单号,用于查询扫码支付结果）
        /// </summary>
        public string OutTradeNo { get; set; }

        /// <summary>
        /// 渠道订单ID(LCPay返回)        
        /// LCPAY支付，通联的渠道订单号
        /// </summary>
        public string ChannelOrderNo { get; set; }

        /// <summary>
        /// 流水号
        /// 当前订单产生的traceNo
        /// </summary>
        public string PayFlowNo { get; set; }

        /// <summary>
        /// 支付时间
        /// </summary>
        public string PayTime { get; set; }

        /// <summary>
        /// 如果是在线支付保留支付方式(例：微信小程序支付)，如果是门店支付，存储付款方式(微信 scanWx;支付宝扫码" scanAli; 支付宝刷卡 swipeAli;微信刷卡 swipeWx; Uni支付云闪付 scanuni)
        /// </summary>
        public string PayType { get; set; }

        /// <summary>
        /// 付款方式名称
        /// </summary>
        public string PayTypeName { get; set; }

        /// <summary>
        /// 支付类型:支付宝(10) 银联(11) 微信支付(12) 现金券(13) POS机(20) 会员余额支付(22) 代金券(23) 微信储值卡支付(24) 微信代金卷(25)
        /// </summary>
        public string PaymentType { get; set; }

        /// <summary>
        /// LCPAY 行业外编码
        /// </summary>
        public string PmSign { get; set; }

        /// <summary>
        /// 外送付款方式名称
        /// （如果是外送订单，保留支付方式(送货上门现金支付;送货上门刷卡支付)）
        /// </summary>
        public string PayName { get; set; }

        /// <summary>
        /// 付款金额 
        /// 传入的支付金额
        /// 付款总额由菜品应收总金额+包装应收总金额+其他费用支付金额
        /// </summary>
        public decimal PaymentAmt { get; set; }

        /// <summary>
        /// 付款优惠金额
        /// </summary>
        public decimal DiscAmt { get; set; }

        /// <summary>
        /// 找零金额
        /// </summary>
        public decimal ChangeAmt { get; set; }

        /// <summary>
        /// 实付金额 =付款总额藏 -付款优惠总额 == LCPAY返回的付款实付金额
        /// </summary>
        public decimal PaidAmt { get; set; }

        /// <summary>
        /// 扣款金额
        /// </summary>
        public decimal PoundageAmt { get; set; }

        /// <summary>
        /// CasherSureOrderModelDto carries a field of the same name and type.
        /// </summary>
        public int PayStatusCode { get; set; }

        /// <summary>
        /// 会员账号
        /// </summary>
        public string MemberNo { get; set; }

        /// <summary>
        /// 会员姓名
        /// </summary>
        public string ConsumerName { get; set; }

        /// <summary>
        /// 使用的会员登录手机号
        /// </summary>
        public string ConsumerPhone { get; set; }

        /// <summary>
        /// 下单的小程序会员账号open_id
        /// </summary>
        public string OpenId { get; set; }

        /// <summary>
        /// 下单的小程序会员账户ID
        /// </summary>
        public long MiniUserId { get; set; }

        /// <summary>
        /// 退款订单号
        /// </summary>
        public string RefundOrderNo { get; set; }

        /// <summary>
        /// 退款交易外部商户的订单号
        /// </summary>
        public string RefundOutTradeNo { get; set; }

        /// <summary>
        /// 退款金额
        /// </summary>
        public decimal RefundAmt { get; set; }

        /// <summary>
        /// 退款金额
        /// </summary>
        public decimal RefundDiscAmt { get; set; }

        /// <summary>
        /// 退货状态: 未退(0) 部分退(1)  全退(2)
        /// </summary>
        public int RefundStatus { get; set; }

        /// <summary>
        /// 创建时间
        /// </summary>
        public string CreateTime { get; set; }

        /// <summary>
        /// 更新时间
        /// </summary>
        public string UpdateTime { get; set; }

        /// <summary>
        /// 订单渠道
        /// </summary>
        public int OrderChannel { get; set; }

        /// <summary>
        /// 订单来源
        /// </summary>
        public int OrderSource { get; set; }

        /// <summary>
        /// 退款流水号
        /// </summary>
        public string RefundFlowNo { get; set; }

        /// <summary>
        /// 操作人
        /// </summary>
        public long OperatorId { get; set; }

        /// <summary>
        /// 系统流水号
        /// </summary>
        public string TraceNo { get; set; }

        /// <summary>
        /// 系统流水时间
        /// </summary>
        public string TraceTime { get; set; }

        /// <summary>
        /// 强制校验终端交易时间
        /// </summary>
        public string TerminalTime { get; set; }
    }
}
