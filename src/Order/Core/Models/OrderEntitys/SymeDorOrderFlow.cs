using CsvHelper.Configuration.Attributes;
using Order.Infrastructure.Attr;

namespace Order.Core.Models.OrderEntitys
{
    /// <summary>
    /// 订单流水表
    /// </summary>
    [DownloadDataMetaAttribute(TableName = "symedor_order_flow")]
    public class SymeDorOrderFlow : OrderBase
    {
        /// <summary>
        /// 主键ID
        /// </summary>
        [Name("id")]
        public long Id { get; set; }
        /// <summary>
        /// 业务日期
        /// </summary>
        [Name("businessDate")]
        public string BusinessDate { get; set; }
        /// <summary>
        /// 品牌组ID
        /// </summary>
        [Name("brandGroupId")]
        public long BrandGroupId { get; set; }
        /// <summary>
        /// 门店名称
        /// </summary>
        [Name("storeName")]
        public string StoreName { get; set; }
        /// <summary>
        /// 门店编码
        /// </summary>
        [Name("storeCode")]
        public string StoreCode { get; set; }
        /// <summary>
        /// 拉卡拉商户号
        /// </summary>
        [Name("lcPayMerchantNo")]
        public string LcPayMerchantNo { get; set; }
        /// <summary>
        /// 拉卡拉终端号
        /// </summary>
        [Name("lcPayTerminalNo")]
        public string LcPayTerminalNo { get; set; }
        /// <summary>
        /// 外部交易订单号
        /// </summary>
        [Name("outTradeNo")]
        public string OutTradeNo { get; set; }
        /// <summary>
        /// 渠道单号
        /// </summary>
        [Name("channelOrderNo")]
        public string ChannelOrderNo { get; set; }
        /// <summary>
        /// 订单号
        /// </summary>
        [Name("orderNo")]
        public string OrderNo { get; set; }
        /// <summary>
        /// 本次付款流水号
        /// </summary>
        [Name("payFlowNo")]
        public string PayFlowNo { get; set; }
        /// <summary>
        /// 支付方式
        /// </summary>
        [Name("payType")]
        public int PayType { get; set; }
        /// <summary>
        /// 付款方式标识（1：微信；2：支付宝；3：云闪付）
        /// </summary>
        [Name("pmSign")]
        public string PmSign { get; set; }
        /// <summary>
        /// 付款方式名称
        /// </summary>
        [Name("payName")]
        public string PayName { get; set; }
        /// <summary>
        /// 付款金额
        /// </summary>
        [Name("paymentAmt")]
        public decimal PaymentAmt { get; set; }
        /// <summary>
        /// 折扣金额
        /// </summary>
        [Name("discAmt")]
        public decimal DiscAmt { get; set; }
        /// <summary>
        /// 找零金额
        /// </summary>
        [Name("changeAmt")]
        public decimal ChangeAmt { get; set; }
        /// <summary>
        /// 实付金额
        /// </summary>
        [Name("paidAmt")]
        public decimal PaidAmt { get; set; }
        /// <summary>
        /// 手续费
        /// </summary>
        [Name("poundageAmt")]
        public decimal PoundageAmt { get; set; }
        /// <summary>
        /// 支付状态码
        /// </summary>
        [Name("payStatusCode")]
        public int PayStatusCode { get; set; }
        /// <summary>
        /// 会员号
        /// </summary>
        [Name("memberNo")]
        public string MemberNo { get; set; }
        /// <summary>
        /// 消费者姓名
        /// </summary>
        [Name("consumerName")]
        public string ConsumerName { get; set; }
        /// <summary>
        /// 消费者手机号
        /// </summary>
        [Name("consumerPhone")]
        public string ConsumerPhone { get; set; }
        /// <summary>
        /// 微信登录唯一凭证ID
        /// </summary>
        [Name("openId")]
        public string OpenId { get; set; }
        /// <summary>
        /// 小程序用户ID
        /// </summary>
        [Name("miniUserId")]
        public long MiniUserId { get; set; }
        /// <summary>
        /// 退款订单号
        /// </summary>
        [Name("refundOrderNo")]
        public string RefundOrderNo { get; set; }
        /// <summary>
        /// 退款渠道订单号
        /// </summary>
        [Name("refundOutTradeNo")]
        public string RefundOutTradeNo { get; set; }
        /// <summary>
        /// 退款金额
        /// </summary>
        [Name("refundAmt")]
        public decimal RefundAmt { get; set; }
        /// <summary>
        /// 退款折扣金额
        /// </summary>
        [Name("refundDiscAmt")]
        public decimal RefundDiscAmt { get; set; }
        /// <summary>
        /// 退款状态
        /// </summary>
        [Name("refundStatus")]
        public int RefundStatus { get; set; }
        /// <summary>
        /// 支付时间
        /// </summary>
        [Name("payTime")]
        public string PayTime { get; set; }
        /// <summary>
        /// 记录创建时间
        /// </summary>
        [Name("createTime")]
        public string CreateTime { get; set; }
        /// <summary>
        /// 记录更新时间
        /// </summary>
        [Name("updateTime")]
        public string UpdateTime { get; set; }
        /// <summary>
        /// 订单渠道
        /// </summary>
        [Name("orderChannel")]
        public int OrderChannel { get; set; }
        /// <summary>
        /// 订单来源
        /// </summary>
        [Name("orderSource")]
        public int OrderSource { get; set; }
        /// <summary>
        /// 退款流水号
        /// </summary>
        [Name("refundFlowNo")]
        public string RefundFlowNo { get; set; }
        /// <summary>
        /// 操作人
        /// </summary>
        [Name("operatorId")]
        public long OperatorId { get; set; }
        /// <summary>
        /// 支付网关返回的交易流水号
        /// </summary>
        [Name("traceNo")]
        public string TraceNo { get; set; }
        /// <summary>
        /// 支付网关系统交易时间
        /// </summary>
        [Name("traceTime")]
        public string TraceTime { get; set; }
    }
}
