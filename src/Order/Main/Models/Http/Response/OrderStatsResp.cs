using Newtonsoft.Json;

namespace Order.Main.Models.Http.Response;

/// <summary>
/// 订单统计响应
/// </summary>
public class OrderStatsResp
{
    /// <summary>
    /// 优惠金额
    /// </summary>
    [JsonProperty("discAmt", NullValueHandling = NullValueHandling.Ignore)]
    public decimal DiscAmt { get; set; }

    /// <summary>
    /// 订单金额
    /// </summary>
    [JsonProperty("orderAmt", NullValueHandling = NullValueHandling.Ignore)]
    public decimal OrderAmt { get; set; }

    /// <summary>
    /// 订单数量
    /// </summary>
    [JsonProperty("orderNum", NullValueHandling = NullValueHandling.Ignore)]
    public decimal OrderNum { get; set; }

    /// <summary>
    /// 实付金额
    /// </summary>
    [JsonProperty("paidAmt", NullValueHandling = NullValueHandling.Ignore)]
    public decimal PaidAmt { get; set; }

    /// <summary>
    /// 营业净收入(由应收金额-退款金额)
    /// </summary>
    public decimal netRevenuesAmt { get; set; }
}
