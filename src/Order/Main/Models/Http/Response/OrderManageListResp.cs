using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json.Serialization;
using Order.Main.Http;

namespace Order.Main.Models.Http.Response
{
    /// <summary>
    /// 获取订单列表响应
    /// </summary>
    public class OrderManageListResp
    {
        /// <summary>
        /// 声称金额(应收金额)
        /// </summary>
        [JsonProperty("amt", NullValueHandling = NullValueHandling.Ignore)]
        public double? Amt { get; set; }

        /// <summary>
        /// 收银员姓名
        /// </summary>
        [JsonProperty("cashierName", NullValueHandling = NullValueHandling.Ignore)]
        public string CashierName { get; set; }

        /// <summary>
        /// 优惠金额
        /// </summary>
        [JsonProperty("discAmt", NullValueHandling = NullValueHandling.Ignore)]
        public double? DiscAmt { get; set; }

        /// <summary>
        /// 支付终端
        /// </summary>
        [JsonProperty("lcpayTerminalNo", NullValueHandling = NullValueHandling.Ignore)]
        public string LcpayTerminalNo { get; set; }

        /// <summary>
        /// 会员号
        /// </summary>
        [JsonProperty("memberNo", NullValueHandling = NullValueHandling.Ignore)]
        public string MemberNo { get; set; }

        /// <summary>
        /// 订单号
        /// </summary>
        [JsonProperty("orderNo", NullValueHandling = NullValueHandling.Ignore)]
        public string OrderNo { get; set; }

        /// <summary>
        /// 下单渠道名称
        /// </summary>
        [JsonProperty("orderSourceName", NullValueHandling = NullValueHandling.Ignore)]
        public string OrderSourceName { get; set; }

        /// <summary>
        /// 订单状态 - 枚举请查询接口“订单状态【OrderStatusEnumCashier】”
        /// </summary>
        [JsonProperty("orderStatus", NullValueHandling = NullValueHandling.Ignore)]
        public long? OrderStatus { get; set; }

        /// <summary>
        /// 下单时间
        /// </summary>
        [JsonProperty("orderTime", NullValueHandling = NullValueHandling.Ignore)]
        public string OrderTime { get; set; }

        /// <summary>
        /// 实付金额
        /// </summary>
        [JsonProperty("paidAmt", NullValueHandling = NullValueHandling.Ignore)]
        public decimal PaidAmt { get; set; }

        /// <summary>
        /// 支付状态
        /// </summary>
        [JsonProperty("payStatus", NullValueHandling = NullValueHandling.Ignore)]
        public string PayStatus { get; set; }

        /// <summary>
        /// 支付状态名称
        /// </summary>
        [JsonProperty("payStatusName", NullValueHandling = NullValueHandling.Ignore)]
        public string PayStatusName { get; set; }

        /// <summary>
        /// 支付方式名称
        /// </summary>
        [JsonProperty("payTypeName", NullValueHandling = NullValueHandling.Ignore)]
        public string PayTypeName { get; set; }

        /// <summary>
        /// 收银机编码
        /// </summary>
        [JsonProperty("posNo", NullValueHandling = NullValueHandling.Ignore)]
        public string PosNo { get; set; }

        /// <summary>
        /// 商品数
        /// </summary>
        [JsonProperty("prodNum", NullValueHandling = NullValueHandling.Ignore)]
        public long? ProdNum { get; set; }

        /// <summary>
        /// 商品应收金额
        /// </summary>
        [JsonProperty("receiveAmt", NullValueHandling = NullValueHandling.Ignore)]
        public double? ReceiveAmt { get; set; }

        /// <summary>
        /// 退款实际金额
        /// </summary>
        [JsonProperty("refundPaidAmt", NullValueHandling = NullValueHandling.Ignore)]
        public double? RefundPaidAmt { get; set; }

        /// <summary>
        /// 退款原因
        /// </summary>
        [JsonProperty("refundReason", NullValueHandling = NullValueHandling.Ignore)]
        public string RefundReason { get; set; }

        /// <summary>
        /// 退款状态 - 枚举请查询接口“退款状态【RefundStatusEnumCashier】”
        /// </summary>
        [JsonProperty("refundStatus", NullValueHandling = NullValueHandling.Ignore)]
        public long? RefundStatus { get; set; }

        /// <summary>
        /// 起始单Id
        /// </summary>
        [JsonProperty("startId", NullValueHandling = NullValueHandling.Ignore)]
        public string StartId { get; set; }

        /// <summary>
        /// 门店Id
        /// </summary>
        [JsonProperty("storeId", NullValueHandling = NullValueHandling.Ignore)]
        public long StoreId { get; set; }

        /// <summary>
        /// 就餐类型：0-堂食；1-打包自提；2-外卖配送
        /// </summary>
        [JsonProperty("foodType", NullValueHandling = NullValueHandling.Ignore)]
        public int FoodType { get; set; }

        /// <summary>
        /// 订单来源：1.自主销售点单，2.点餐机扫码，3.点餐机扫码支付，4.扫码支付，5.pad支付，6.先销售后厨房
        /// </summary>
        [JsonProperty("orderChannel", NullValueHandling = NullValueHandling.Ignore)]
        public int OrderChannel { get; set; }

        /// <summary>
        /// 取餐号
        /// </summary>
        [JsonProperty("takeNo", NullValueHandling = NullValueHandling.Ignore)]
        public string TakeNo { get; set; }

        /// <summary>
        /// 1订单列表  2订单详情
        /// </summary>
        public string PmSign { get; set; }

        /// <summary>
        /// 1正常订单  2活动订单 活动订单退款需要特殊处理
        /// </summary>
        public string orderSource { get; set; }
    }
}
