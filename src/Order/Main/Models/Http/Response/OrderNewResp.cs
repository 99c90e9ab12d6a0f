/*
 * Holds an order's number, order time and paid amount as bound by Newtonsoft.Json. Every member is
 * nullable, so absent or null JSON values leave it null, and null members are left out when the
 * object is serialized.
 */
using Newtonsoft.Json;

namespace Order.Main.Models.Http.Response;

public class OrderNewResp
{
    /// <summary>
    /// 订单号
    /// </summary>
    [JsonProperty("orderNo", NullValueHandling = NullValueHandling.Ignore)]
    public string? OrderNo { get; set; }

    /// <summary>
    /// 下单时间
    /// </summary>
    [JsonProperty("orderTime", NullValueHandling = NullValueHandling.Ignore)]
    public string? OrderTime { get; set; }

    /// <summary>
    /// 已支付金额
    /// </summary>
    [JsonProperty("paidAmt", NullValueHandling = NullValueHandling.Ignore)]
    public double? PaidAmt { get; set; }
}
