/*
 * Newtonsoft.Json data contracts for a sales statistics board. Distributed is the outgoing request
 * envelope: signing and terminal fields around a SaleStatisticsReq date range nested under "data".
 * The other types are response shapes. BusinessCondition holds revenue and order metrics per time
 * bucket, CustomerCategory splits members from non-members, DistributedStatisticsResponse groups
 * DistributedResp amounts by payment way, and OrderFlowVo holds totals per payment method. Most
 * numbers are nullable, so a field absent from the JSON stays null instead of reading as zero.
 */
using System;
using System.Collections.Generic;
using Cashier.Model.Enums;
using Newtonsoft.Json;

namespace Cashier.Model.Statistical
{
    /// <summary>
    /// One row of board metrics. Rates and amounts are nullable doubles, but PaidAmount is a
    /// non-nullable decimal, so an absent paidAmount reads as 0 and cannot be told apart from a
    /// real zero. The time bucket comes in whichever of OrderDay, OrderHour, OrderWeek or
    /// OrderMonth the response fills. Each of these uses its own string format, while
    /// OrderWeekStart and OrderWeekEnd are parsed as DateTimeOffset.
    /// </summary>
    public class BusinessCondition
    {
        /// <summary>
        /// 客单价
        /// </summary>
        [JsonProperty("customerPrice")]
        public double? CustomerPrice { get; set; }

        /// <summary>
        /// 优惠金额
        /// </summary>
        [JsonProperty("discountAmount")]
        public double? DiscountAmount { get; set; }

        /// <summary>
        /// 会员购买金额
        /// </summary>
        [JsonProperty("lastPaidAmount")]
        public double? LastPaidAmount { get; set; }

        /// <summary>
        /// 会员客单价
        /// </summary>
        [JsonProperty("memberCustomerPrice")]
        public double? MemberCustomerPrice { get; set; }

        /// <summary>
        /// 非会员客单价
        /// </summary>
        [JsonProperty("noMemberCustomerPrice")]
        public double? NoMemberCustomerPrice { get; set; }

        /// <summary>
        /// 线下销售比
        /// </summary>
        [JsonProperty("offlineRate")]
        public double? OfflineRate { get; set; }

        /// <summary>
        /// 线下销售额
        /// </summary>
        [JsonProperty("offlineReceivedAmount")]
        public double? OfflineReceivedAmount { get; set; }

        /// <summary>
        /// 线下销售笔数
        /// </summary>
        [JsonProperty("offlineSalesNumber")]
        public long? OfflineSalesNumber { get; set; }

        /// <summary>
        /// 线上销售比
        /// </summary>
        [JsonProperty("onlineRate")]
        public double? OnlineRate { get; set; }

        /// <summary>
        /// 线上销售额
        /// </summary>
        [JsonProperty("onlineReceivedAmount")]
        public double? OnlineReceivedAmount { get; set; }

        /// <summary>
        /// 线上销售笔数
        /// </summary>
        [JsonProperty("onlineSalesNumber")]
        public long? OnlineSalesNumber { get; set; }

        /// <summary>
        /// 按天返回订单支付时间，格式：YYYYMMDD
        /// </summary>
        [JsonProperty("orderDay")]
        public string OrderDay { get; set; }

        /// <summary>
        /// 按天返回订单支付时间，格式：星期几(中文)
        /// </summary>
        [JsonProperty("orderDayStr")]
        public string OrderDayStr { get; set; }

        /// <summary>
        /// 按小时返回订单支付时间，格式：00~24
        /// </summary>
        [JsonProperty("orderHour")]
        public string OrderHour { get; set; }

        /// <summary>
        /// 按月返回订单支付时间，格式：YYYYMM
        /// </summary>
        [JsonProperty("orderMonth")]
        public string OrderMonth { get; set; }

        /// <summary>
        /// 按周返回订单支付时间，格式：YYYYWW
        /// </summary>
        [JsonProperty("orderWeek")]
        public string OrderWeek { get; set; }

        /// <summary>
        /// 按周返回订单支付时间结束
        /// </summary>
        [JsonProperty("orderWeekEnd")]
        public DateTimeOffset? OrderWeekEnd { get; set; }

        /// <summary>
        /// 按周返回订单支付时间开始
        /// </summary>
        [JsonProperty("orderWeekStart")]
        public DateTimeOffset? OrderWeekStart { get; set; }
        /// <summary>
        /// 营收净额
        /// </summary>
        [JsonProperty("paidAmount")]
        public decimal PaidAmount { get; set; }

        /// <summary>
        /// 商品毛利额
        /// </summary>
        [JsonProperty("profitAmount")]
        public double? ProfitAmount { get; set; }

        /// <summary>
        /// 商品毛利比
        /// </summary>
        [JsonProperty("profitRate")]
        public double? ProfitRate { get; set; }

        /// <summary>
        /// 实收金额
        /// </summary>
        [JsonProperty("receivedAmount")]
        public double? ReceivedAmount { get; set; }

        /// <summary>
        /// 会员储值金额
        /// </summary>
        [JsonProperty("rechargeAmount")]
        public double? RechargeAmount { get; set; }

        /// <summary>
        /// 退款金额
        /// </summary>
        [JsonProperty("refundAmount")]
        public double? RefundAmount { get; set; }

        /// <summary>
        /// 退货笔数
        /// </summary>
        [JsonProperty("returnNumber")]
        public long? ReturnNumber { get; set; }

        /// <summary>
        /// 销售笔数
        /// </summary>
        [JsonProperty("salesNumber")]
        public long? SalesNumber { get; set; }
    }

    /// <summary>
    /// IsMember is a string holding "Y" or "N" per its comment, not a bool, so consumers must
    /// compare the text.
    /// </summary>
    public class CustomerCategory
    {
        /// <summary>
        /// 是否会员 Y 会员 N 非会员
        /// </summary>
        [JsonProperty("isMember")]
        public string IsMember { get; set; }

        /// <summary>
        /// 销售额
        /// </summary>
        [JsonProperty("salesAmount")]
        public double? SalesAmount { get; set; }

        /// <summary>
        /// 销售笔数
        /// </summary>
        [JsonProperty("salesNumber")]
        public long? SalesNumber { get; set; }

        /// <summary>
        /// 销售笔数占比
        /// </summary>
        [JsonProperty("salesPercentage")]
        public double? SalesPercentage { get; set; }
    }

    /// <summary>
    /// Request envelope. Its own JSON keys are snake_case, while the nested Data object uses
    /// camelCase keys. No NullValueHandling is set here, so under default serializer settings unset
    /// string fields are written as null and the long fields as 0.
    /// </summary>
    public class Distributed
    {
        /// <summary>
        /// 入参版本
        /// </summary>

        [JsonProperty("api_ver")]
        public string ApiVer { get; set; }

        /// <summary>
        /// Query payload, serialized as a nested object under the "data" key; the period is given
        /// only by its start and end date strings.
        /// </summary>
        [JsonProperty("data")]
        public SaleStatisticsReq Data { get; set; }

        /// <summary>
        /// 签名
        /// </summary>
        [JsonProperty("key_sign")]
        public string KeySign { get; set; }

        /// <summary>
        /// Non-nullable, so it is always written; an unset value goes out as 0.
        /// </summary>
        [JsonProperty("sign_type")]
        public long SignType { get; set; }

        [JsonProperty("sys_no")]
        public string SysNo { get; set; }

        [JsonProperty("terminal_no")]
        public string TerminalNo { get; set; }

        /// <summary>
        /// Written as it stands; nothing in this type generates or checks it.
        /// </summary>
        [JsonProperty("trace_no")]
        public string TraceNo { get; set; }

        /// <summary>
        /// Non-nullable long; an unset value goes out as 0.
        /// </summary>
        [JsonProperty("user_id")]
        public long UserId { get; set; }
    }

    /// <summary>
    /// Date range of the query. Both dates are plain strings, so the YYYY-MM-DD format in their
    /// comments is not parsed or checked here and must be produced by the caller.
    /// </summary>
    public class SaleStatisticsReq
    {
        /// <summary>
        /// 结束日期 YYYY-MM-DD
        /// </summary>
        [JsonProperty("endDate")]
        public string EndDate { get; set; }

        /// <summary>
        /// 开始日期 YYYY-MM-DD
        /// </summary>
        [JsonProperty("startDate")]
        public string StartDate { get; set; }
    }

    /// <summary>
    /// Groups per-payment-way amounts under a type string; List stays null when the JSON has no
    /// "list" key.
    /// </summary>
    public class DistributedStatisticsResponse
    {
        [JsonProperty("list")]
        public List<DistributedResp> List { get; set; }

        /// <summary>
        /// 类型 取枚举next String 字典--SALEORDERECHARGE
        /// </summary>
        [JsonProperty("type")]
        public string Type { get; set; }
    }

    /// <summary>
    /// Amounts per payment way. All amounts are strings, so they must be parsed before any
    /// arithmetic. NullValueHandling.Ignore leaves null members out when writing, and when reading
    /// a JSON null it leaves the property at its current value. Way is read into PayWayEnum by
    /// Newtonsoft's default enum handling, which accepts either the member name or its number.
    /// </summary>
    public class DistributedResp
    {
        /// <summary>
        /// 会员储值
        /// </summary>
        [JsonProperty("memberRechargeAmount",NullValueHandling =NullValueHandling.Ignore)]
        public string MemberRechargeAmount { get; set; }

        /// <summary>
        /// 营收净额
        /// </summary>
        [JsonProperty("netSaleAmount", NullValueHandling = NullValueHandling.Ignore)]
        public string NetSaleAmount { get; set; }

        /// <summary>
        /// 退款额
        /// </summary>
        [JsonProperty("returnAmount", NullValueHandling = NullValueHandling.Ignore)]
        public string ReturnAmount { get; set; }

        /// <summary>
        /// 销售金额
        /// </summary>
        [JsonProperty("saleAmount", NullValueHandling = NullValueHandling.Ignore)]
        public string SaleAmount { get; set; }

    
        /// <summary>
        /// 支付方式
        /// </summary>
        [JsonProperty("way", NullValueHandling = NullValueHandling.Ignore)]

        public PayWayEnum Way { get; set; }
    }
    /// <summary>
    /// Sales for one payment method, identified by PaySign and named by PayName; SalesPercentage is
    /// that method's share of the sale count.
    /// </summary>
    public class OrderFlowVo
    {
        /// <summary>
        /// 付金额
        /// </summary>
        [JsonProperty("amount")]
        public double? Amount { get; set; }

        /// <summary>
        /// 支付名称
        /// </summary>
        [JsonProperty("payName")]
        public string PayName { get; set; }

        /// <summary>
        /// 支付标识
        /// </summary>
        [JsonProperty("paySign")]
        public string PaySign { get; set; }

        /// <summary>
        /// 销售笔数
        /// </summary>
        [JsonProperty("salesNumber")]
        public long? SalesNumber { get; set; }

        /// <summary>
        /// 销售笔数占比
        /// </summary>
        [JsonProperty("salesPercentage")]
        public double? SalesPercentage { get; set; }
    }
}
