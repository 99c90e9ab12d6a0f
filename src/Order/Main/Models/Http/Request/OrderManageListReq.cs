/*
 * Order-management list query in which the cashier id and order type are nullable numbers. With
 * NullValueHandling.Ignore they are left out of the JSON when null and written as numbers
 * otherwise, so CashierId 42 becomes "cashierId":42. String and list filters follow the same rule
 * and disappear when null, and an empty list is written as []. QueryType is a plain int, so it is
 * always written, as 0 by default. Money bounds and StartId are strings, so they are sent quoted.
 */
using Newtonsoft.Json;
using Order.Main.Models;
using Order.Main.Models.Http.Response;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using static Dapper.SqlMapper;

namespace Order.Main.Models.Http.Request
{
    /// <summary>
    /// OrderSourceType starts at 1 through its initializer. A default instance ends with 1, and so
    /// does a JSON body that omits the key or gives it as null, so a caller that wants 0 must set
    /// it explicitly. Because the member is a non-nullable int, it is always present in the
    /// serialized output.
    /// </summary>
    public class OrderManageListReq
    {
        /// <summary>
        /// 收银员id
        /// </summary>
        [JsonProperty("cashierId", NullValueHandling = NullValueHandling.Ignore)]
        public long? CashierId { get; set; }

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
        /// 订单类型 0 正单 1 退单 2转账缴费  移动端需要传 3出队取消单 4 未出队取消单
        /// </summary>
        [JsonProperty("orderType", NullValueHandling = NullValueHandling.Ignore)]
        public int? OrderType { get; set; }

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
        /// 起始单号,分页时下页查询开始行号
        /// </summary>
        [JsonProperty("startId", NullValueHandling = NullValueHandling.Ignore)]
        public string StartId { get; set; }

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
        /// 查询类型
        /// </summary>
        [JsonProperty("queryType", NullValueHandling = NullValueHandling.Ignore)]
        public int QueryType { get; set; }

        /// <summary>
        /// 订单状态
        /// </summary>
        [JsonProperty("orderStatus", NullValueHandling = NullValueHandling.Ignore)]
        public List<int> OrderStatus { get; set; }

        /// <summary>
        /// 饮食类型
        /// </summary>
        [JsonProperty("foodType", NullValueHandling = NullValueHandling.Ignore)]
        public string FoodType { get; set; }

        /// <summary>
        /// 退款状态
        /// </summary>
        [JsonProperty("refundStatus", NullValueHandling = NullValueHandling.Ignore)]
        public List<int> RefundStatus { get; set; }

        /// <summary>
        /// 订单来源类型(0收银订单1开档口订单)
        /// </summary>
        [JsonProperty("orderSourceType", NullValueHandling = NullValueHandling.Ignore)]
        public int OrderSourceType { get; set; } = 1;
    }
}
