using Newtonsoft.Json;

namespace Product.Model.Response;

/// <summary>
/// 修改批次生产日期后返回的保质期信息
/// </summary>
public class InvBatchExpireResp
{
    /// <summary>
    /// 批次记录id
    /// </summary>
    [JsonProperty("id", NullValueHandling = NullValueHandling.Ignore)]
    public long Id { get; set; }

    /// <summary>
    /// 批次号
    /// </summary>
    [JsonProperty("batchNo", NullValueHandling = NullValueHandling.Ignore)]
    public string? BatchNo { get; set; }

    /// <summary>
    /// 距过期天数
    /// </summary>
    [JsonProperty("expireDays", NullValueHandling = NullValueHandling.Ignore)]
    public string? ExpireDays { get; set; }

    /// <summary>
    /// 商品保质期天数
    /// </summary>
    [JsonProperty("productExpireDays", NullValueHandling = NullValueHandling.Ignore)]
    public string? ProductExpireDays { get; set; }

    /// <summary>
    /// 生产日期
    /// </summary>
    [JsonProperty("productionDate", NullValueHandling = NullValueHandling.Ignore)]
    public string? ProductionDate { get; set; }
}
