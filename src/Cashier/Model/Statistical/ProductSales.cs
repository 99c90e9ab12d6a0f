/*
 * Per-product sales row read from JSON. Names and store code are strings, the numeric figures are
 * nullable doubles and StoreId is a nullable long, all marked NullValueHandling.Ignore.
 */
using Newtonsoft.Json;

namespace Cashier.Model.Statistical;

public class ProductSales
{
    [JsonProperty("brandName", NullValueHandling = NullValueHandling.Ignore)]
    public string BrandName { get; set; }

    [JsonProperty("categoryName", NullValueHandling = NullValueHandling.Ignore)]
    public string CategoryName { get; set; }

    /// <summary>
    /// Nullable doubles let an absent or null figure read as null rather than 0, so check HasValue
    /// before summing.
    /// </summary>
    [JsonProperty("paidAmount", NullValueHandling = NullValueHandling.Ignore)]
    public double? PaidAmount { get; set; }

    [JsonProperty("productName", NullValueHandling = NullValueHandling.Ignore)]
    public string ProductName { get; set; }

    [JsonProperty("salesNumber", NullValueHandling = NullValueHandling.Ignore)]
    public double? SalesNumber { get; set; }

    /// <summary>
    /// SalesPercentage is stored as sent; whether it is a fraction or a percent is not set here.
    /// </summary>
    [JsonProperty("salesPercentage", NullValueHandling = NullValueHandling.Ignore)]
    public double? SalesPercentage { get; set; }

    [JsonProperty("salesQuantity", NullValueHandling = NullValueHandling.Ignore)]
    public double? SalesQuantity { get; set; }

    [JsonProperty("specName", NullValueHandling = NullValueHandling.Ignore)]
    public string SpecName { get; set; }

    [JsonProperty("storeCode", NullValueHandling = NullValueHandling.Ignore)]
    public string StoreCode { get; set; }

    [JsonProperty("storeId", NullValueHandling = NullValueHandling.Ignore)]
    public long? StoreId { get; set; }

    [JsonProperty("storeName", NullValueHandling = NullValueHandling.Ignore)]
    public string StoreName { get; set; }
}
