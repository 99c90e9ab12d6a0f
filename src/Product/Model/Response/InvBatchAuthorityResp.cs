using Newtonsoft.Json;

namespace Product.Model.Response;

/// <summary>
///     批次保质期设置（SelectProductProductionTime 的 Data）
/// </summary>
public class InvBatchAuthorityResp
{
    [JsonProperty("productSpecId")]
    public string ProductSpecId { get; set; }

    [JsonProperty("expireDays")]
    public string ExpireDays { get; set; }

    /// <summary>
    ///     1 年，2 月，3 日
    /// </summary>
    [JsonProperty("expireType")]
    public string ExpireType { get; set; }

    [JsonProperty("customShelfLife")]
    public string CustomShelfLife { get; set; }

    /// <summary>
    ///     "0" 关闭，"1" 按保质期，"2" 自定义
    /// </summary>
    [JsonProperty("shelfLifeWarning")]
    public string ShelfLifeWarning { get; set; }

    [JsonProperty("productionDate")]
    public string ProductionDate { get; set; }
}
