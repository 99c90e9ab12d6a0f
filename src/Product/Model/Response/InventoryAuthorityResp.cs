using Newtonsoft.Json;

namespace Product.Model.Response;

/// <summary>
///   收银端库存预警
/// </summary>
public class InventoryAuthorityResp
{
    /// <summary>
    ///   库存预警
    /// </summary>
    [JsonProperty("inventoryWarning", NullValueHandling = NullValueHandling.Ignore)]
    public string? InventoryWarning { get; set; }

    /// <summary>
    ///   允许负库存销售
    /// </summary>
    [JsonProperty("negative", NullValueHandling = NullValueHandling.Ignore)]
    public string? Negative { get; set; }

    /// <summary>
    ///   安全库存
    /// </summary>
    [JsonProperty("safetyQuantity", NullValueHandling = NullValueHandling.Ignore)]
    public double SafetyQuantity { get; set; }

    /// <summary>
    ///   售价模式
    /// </summary>
    [JsonProperty("salePriceMode", NullValueHandling = NullValueHandling.Ignore)]
    public string? SalePriceMode { get; set; }

    /// <summary>
    ///   预警日期类型
    /// </summary>
    [JsonProperty("warningDaysType", NullValueHandling = NullValueHandling.Ignore)]
    public string? WarningDaysType { get; set; }
}
