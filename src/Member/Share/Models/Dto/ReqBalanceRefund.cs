/*
 * Request body for refunding a balance payment, naming the original order and trade numbers, the
 * refund amount as a yuan string with two decimals, and the store, terminal and operator. Every
 * property carries NullValueHandling.Ignore, but that drops only null values: the value-type
 * fields OperatorId and StoreId are always written, as 0 when unset.
 */
using Newtonsoft.Json;

namespace Member.Share.Models.Dto;

/// <summary>
/// The null! initializers only silence nullable warnings; string fields left unset stay null and
/// are then left out of the JSON.
/// </summary>
public class ReqBalanceRefund
{
    /// <summary>
    /// 操作员ID
    /// </summary>
    [JsonProperty("operatorId", NullValueHandling = NullValueHandling.Ignore)]
    public int OperatorId { get; set; }

    /// <summary>
    /// 原支付订单号
    /// </summary>
    [JsonProperty("orderNo", NullValueHandling = NullValueHandling.Ignore)]
    public string OrderNo { get; set; } = null!;

    /// <summary>
    /// 退款金额，单位：元，保留两位小数
    /// </summary>
    [JsonProperty("refundAmt", NullValueHandling = NullValueHandling.Ignore)]
    public string RefundAmt { get; set; } = null!;

    /// <summary>
    /// 门店ID
    /// </summary>
    [JsonProperty("storeId", NullValueHandling = NullValueHandling.Ignore)]
    public long StoreId { get; set; }
    
    /// <summary>
    /// 终端号
    /// </summary>
    [JsonProperty("terminalNo", NullValueHandling = NullValueHandling.Ignore)]
    public string TerminalNo { get; set; } = null!;

    /// <summary>
    /// 终端交易时间
    /// </summary>
    [JsonProperty("terminalTime", NullValueHandling = NullValueHandling.Ignore)]
    public string TerminalTime { get; set; } = null!;

    /// <summary>
    /// 终端交易后流水号
    /// </summary>
    [JsonProperty("terminalTrace", NullValueHandling = NullValueHandling.Ignore)]
    public string TerminalTrace { get; set; } = null!;

    /// <summary>
    /// 原扣款交易平台流水号（也叫交易订单）
    /// </summary>
    [JsonProperty("tradeNo", NullValueHandling = NullValueHandling.Ignore)]
    public string TradeNo { get; set; } = null!;
}
