using Newtonsoft.Json;

namespace Product.Model.Response;

/// <summary>
///     库存统计数量
/// </summary>
public class ProductInventoryStatistics
{
    /// <summary>
    ///     超一个月未盘点
    /// </summary>
    [JsonProperty("overMonth")]
    public string OverMonth { get; set; }

    /// <summary>
    ///     超一个季度未盘点
    /// </summary>
    [JsonProperty("overQuarter")]
    public string OverQuarter { get; set; }

    /// <summary>
    ///     超一年未盘点
    /// </summary>
    [JsonProperty("overYear")]
    public string OverYear { get; set; }

    /// <summary>
    ///     负库存
    /// </summary>
    [JsonProperty("negativeInventory")]
    public string NegativeInventory { get; set; }
}
