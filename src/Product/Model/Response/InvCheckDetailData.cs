/*
 * One line of a stocktake sheet, holding quantities, profit or loss, and purchase prices from
 * before and after the count. Every number is text, so totals and comparisons must parse first:
 * compared as strings, "10.00" sorts before "9.5".
 */
using Newtonsoft.Json;

namespace Product.Model.Response;

/// <summary>
///     盘点单商品
/// </summary>
public class InvCheckDetailData
{
    /// <summary>
    /// Nullable, so a line may arrive without an id.
    /// </summary>
    [JsonProperty("id")]
    public long? Id { get; set; }

    [JsonProperty("productName")]
    public string ProductName { get; set; }

    [JsonProperty("productBarCode")]
    public string ProductBarCode { get; set; }

    [JsonProperty("coverImageAddress")]
    public string CoverImageAddress { get; set; }

    [JsonProperty("unitName")]
    public string UnitName { get; set; }

    /// <summary>
    ///     盘点前数量
    /// </summary>
    [JsonProperty("checkQuantity")]
    public string CheckQuantity { get; set; }

    /// <summary>
    ///     盘点后数量
    /// </summary>
    [JsonProperty("checkAfterQuantity")]
    public string CheckAfterQuantity { get; set; }

    /// <summary>
    ///     盈亏数量
    /// </summary>
    [JsonProperty("checkUpNum")]
    public string CheckUpNum { get; set; }

    /// <summary>
    ///     盈亏金额
    /// </summary>
    [JsonProperty("checkUpAmount")]
    public string CheckUpAmount { get; set; }

    /// <summary>
    ///     盘点前进价
    /// </summary>
    [JsonProperty("avgPurchasePrice")]
    public string AvgPurchasePrice { get; set; }

    /// <summary>
    ///     盘点后进价
    /// </summary>
    [JsonProperty("avgPurchasePriceAfter")]
    public string AvgPurchasePriceAfter { get; set; }
}
