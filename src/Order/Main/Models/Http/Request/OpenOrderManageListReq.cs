/*
 * Query filter for an order-management list, serialized with Newtonsoft.Json under the camelCase
 * keys given in each JsonProperty. Every member carries NullValueHandling.Ignore, so string and
 * list filters left null are dropped from the JSON and the receiver sees them as absent, while an
 * empty list is still written as []. The two int members, OrderSourceType and QueryType, can never
 * be null, so they are always sent, as 0 when never set. The money bounds and the paging cursor
 * StartId are sent as JSON strings, not numbers.
 */
using Newtonsoft.Json;
using System.Collections.Generic;

namespace Order.Main.Models.Http.Request
{
    /// <summary>
    /// Differs from OrderManageListReq in its JSON shapes: CashierId and OrderType are strings
    /// here, so they are written as JSON strings rather than numbers, and only this class has
    /// OrderChannel. OrderSourceType has no initializer, so a new instance sends 0. When reading
    /// JSON, Ignore makes a null value for an int member leave its current value in place instead
    /// of failing.
    /// </summary>
    public class OpenOrderManageListReq
    {
        /// <summary>
        /// 收银员id
        /// </summary>
        [JsonProperty("cashierId", NullValueHandling = NullValueHandling.Ignore)]
        public string CashierId { get; set; }

        /// <summary>
        /// 创建时间起
        /// </summary>
        [JsonProperty("createTimeBegin", NullValueHandling = NullValueHandling.Ignore)]
        public string CreateTimeBegin { get; set; }

        /// <summary>
        /// 创建时间止
        /// </summary>
        [JsonProperty("createTimeEnd", NullValueHandling = NullValueHandling.Ignore)]
        public string CreateTimeEnd { get; set; }

        /// <summary>
        /// 支付金额起-分
        /// </summary>
        [JsonProperty("maxPaidAmt", NullValueHandling = NullValueHandling.Ignore)]
        public string MaxPaidAmt { get; set; }

        /// <summary>
        /// 支付金额止-分
        /// </summary>
        [JsonProperty("minPaidAmt", NullValueHandling = NullValueHandling.Ignore)]
        public string MinPaidAmt { get; set; }

        /// <summary>
        /// 订单渠道
        /// </summary>
        [JsonProperty("orderChannel", NullValueHandling = NullValueHandling.Ignore)]
        public string OrderChannel { get; set; }

        /// <summary>
        /// 订单号
        /// </summary>
        [JsonProperty("orderNo", NullValueHandling = NullValueHandling.Ignore)]
        public string OrderNo { get; set; }

        /// <summary>
        /// 订单来源
        /// </summary>
        [JsonProperty("orderSource", NullValueHandling = NullValueHandling.Ignore)]
        public string OrderSource { get; set; }

        /// <summary>
        /// 订单来源类型(0收银订单1开档口订单)
        /// </summary>
        [JsonProperty("orderSourceType", NullValueHandling = NullValueHandling.Ignore)]
        public int OrderSourceType { get; set; }

        /// <summary>
        /// 订单状态
        /// </summary>
        [JsonProperty("orderStatus", NullValueHandling = NullValueHandling.Ignore)]
        public List<int> OrderStatus { get; set; }

        /// <summary>
        /// 订单类型
        /// </summary>
        [JsonProperty("orderType", NullValueHandling = NullValueHandling.Ignore)]
        public string OrderType { get; set; }

        /// <summary>
        /// 饮食类型
        /// </summary>
        [JsonProperty("foodType", NullValueHandling = NullValueHandling.Ignore)]
        public string FoodType { get; set; }

        /// <summary>
        /// 付款状态
        /// </summary>
        [JsonProperty("payStatusEnum", NullValueHandling = NullValueHandling.Ignore)]
        public string PayStatusEnum { get; set; }

        /// <summary>
        /// 支付公司标识 1布丁 2收钱吧
        /// </summary>
        [JsonProperty("pmSign", NullValueHandling = NullValueHandling.Ignore)]
        public string PmSign { get; set; }

        /// <summary>
        /// 查询类型
        /// </summary>
        [JsonProperty("queryType", NullValueHandling = NullValueHandling.Ignore)]
        public int QueryType { get; set; }

        /// <summary>
        /// 起始单号,分页时下页查询开始行号
        /// </summary>
        [JsonProperty("startId", NullValueHandling = NullValueHandling.Ignore)]
        public string StartId { get; set; }

        /// <summary>
        /// 退款状态
        /// </summary>
        [JsonProperty("refundStatus", NullValueHandling = NullValueHandling.Ignore)]
        public List<int> RefundStatus { get; set; }
    }
}
