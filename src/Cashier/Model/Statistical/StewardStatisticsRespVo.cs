/*
 * Statistics reply grouping business conditions, customer categories, order flows, product sales
 * and a week label. OperatingIncome and YearOperatingIncome reuse the BusinessCondition type as
 * single objects.
 */
using System.Collections.Generic;
using Newtonsoft.Json;

namespace Cashier.Model.Statistical;

public class StewardStatisticsRespVo
{
    [JsonProperty("businessConditions")]
    public List<BusinessCondition> BusinessConditions { get; set; }

    [JsonProperty("customerCategories")]
    public List<CustomerCategory> CustomerCategories { get; set; }

    [JsonProperty("operatingIncome")]
    public BusinessCondition OperatingIncome { get; set; }

    [JsonProperty("orderFlowVos")]
    public List<OrderFlowVo> OrderFlowVos { get; set; }

    /// <summary>
    /// StoreProductSale reuses ProductSales, so that class's JSON keys and null handling apply to
    /// each entry.
    /// </summary>
    [JsonProperty("storeProductSale")]
    public List<ProductSales> StoreProductSale { get; set; }

    [JsonProperty("weekStr")]
    public string WeekStr { get; set; }

    [JsonProperty("yearOperatingIncome")]
    public BusinessCondition YearOperatingIncome { get; set; }
}
