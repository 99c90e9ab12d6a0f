/*
 * One product spec on the replenishment list, with current stock, safety stock, suggested
 * quantity, expected selling days and monthly sales. Every value, ids included, is text, so
 * sorting by stock or comparing it with safety stock needs parsing first: as strings, "9" sorts
 * after "10".
 */
using Newtonsoft.Json;

namespace Product.Model.Response;

/// <summary>
///     补货商品
/// </summary>
public class InvReplenishWarningData
{
    /// <summary>
    /// Both ids are strings, as in InvReplenishIgnoreReq, so a row's ids can be copied into that
    /// request unchanged.
    /// </summary>
    [JsonProperty("productId")]
    public string ProductId { get; set; }

    [JsonProperty("productSpecId")]
    public string ProductSpecId { get; set; }

    [JsonProperty("productName")]
    public string ProductName { get; set; }

    [JsonProperty("productBarCode")]
    public string ProductBarCode { get; set; }

    [JsonProperty("coverImageAddress")]
    public string CoverImageAddress { get; set; }

    [JsonProperty("unitName")]
    public string UnitName { get; set; }

    /// <summary>
    ///     当前库存
    /// </summary>
    [JsonProperty("currentInventory")]
    public string CurrentInventory { get; set; }

    /// <summary>
    ///     安全库存
    /// </summary>
    [JsonProperty("customSafetyQuantity")]
    public string CustomSafetyQuantity { get; set; }

    /// <summary>
    ///     建议补货数
    /// </summary>
    [JsonProperty("suggestionInventory")]
    public string SuggestionInventory { get; set; }

    /// <summary>
    ///     预计可售天数
    /// </summary>
    [JsonProperty("expectedDays")]
    public string ExpectedDays { get; set; }

    /// <summary>
    ///     月销量
    /// </summary>
    [JsonProperty("monthlySales")]
    public string MonthlySales { get; set; }
}
