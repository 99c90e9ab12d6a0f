/*
 * Stock statistics reply; data carries the overdue-check counts and the negative-stock count, all
 * as strings.
 */
using Newtonsoft.Json;

namespace Product.Model.Response;

/// <summary>
///     商品库存统计
/// </summary>
public class ProductInventoryStatisticsResponse : ProductResBase
{
    [JsonProperty("data")]
    public ProductInventoryStatistics ActualData { get; set; }
}
