using System.Collections.Generic;

namespace Cashier.Dtos.Order
{
    public class OrderCompleteReqestDto
    {
        public string orderNo { get; set; }
        public List<PayFlowInfo> payFlowInfoList { get; set; }
    }

    /// <summary>
    /// One payment in an order-complete request. channelOrderNo may pack several payments split by
    /// tabs, and outTradeNo several split by '-', so split them before matching single flows.
    /// </summary>
    public class PayFlowInfo
    {
        /// <summary>
        /// LCPay 反回的第三方交易ID(多笔以\t跳号分割)
        /// </summary>
        public string channelOrderNo { get; set; }
        /// <summary>
        /// 超值通发起的与第三方交互的LCPAY 收银ID(多笔以后-分割)
        /// </summary>
        public string outTradeNo { get; set; }
        /// <summary>
        /// 支付流水号
        /// </summary>
        public string payFlowNo { get; set; }
        /// <summary>
        /// 支付交易完成时间
        /// </summary>
        public string payTime { get; set; }
        /// <summary>
        /// 支付类型 微信-WECAHT 支付宝-ALIPAY 现金-CASH 等
        /// </summary>
        public string payType { get; set; }
        /// <summary>
        /// 本次付款金额
        /// </summary>
        public decimal paymentAmt { get; set; }
        /// <summary>
        /// 行保外编号
        /// </summary>
        public string pmSign { get; set; }
        /// <summary>
        /// 行业外编码 名称 如 支付宝-2
        /// </summary>
        public string? pmSignName { get; set; }
        
    }
}
