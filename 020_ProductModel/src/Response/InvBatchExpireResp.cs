using Newtonsoft.Json;

namespace Product.Model.Response;

/// <summary>
///     批次临期信息
/// </summary>
public class InvBatchExpireResp
{
    [JsonProperty("id")]
    public string Id { get; set; }

    /// <summary>
    ///     批次号
    /// </summary>
    [JsonProperty("batchNo")]
    public string BatchNo { get; set; }

    /// <summary>
    ///     生产日期
    /// </summary>
    [JsonProperty("productionDate")]
    public string ProductionDate { get; set; }

    /// <summary>
    ///     剩余天数
    /// </summary>
    [JsonProperty("expireDays")]
    public string ExpireDays { get; set; }

    /// <summary>
    ///     保质期天数
    /// </summary>
    [JsonProperty("productExpireDays")]
    public string ProductExpireDays { get; set; }
}
