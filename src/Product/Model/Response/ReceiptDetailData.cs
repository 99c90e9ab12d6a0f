/*
 * One product line of a receipt, nested in the ReceiptList of both ReceiptListData and
 * ReceiptListDetailResultModel; every value, including the quantity, prices and production date,
 * is kept as a string, so it must be parsed before any arithmetic.
 */
using Newtonsoft.Json;

namespace Product.Model.Response;

/// <summary>
///     入库单商品
/// </summary>
public class ReceiptDetailData
{
    /// <summary>
    /// The id is text here, unlike the nullable long id of ReceiptListData.
    /// </summary>
    [JsonProperty("id")]
    public string Id { get; set; }

    [JsonProperty("productName")]
    public string ProductName { get; set; }

    [JsonProperty("productBarCode")]
    public string ProductBarCode { get; set; }

    [JsonProperty("coverImageAddress")]
    public string CoverImageAddress { get; set; }

    /// <summary>
    /// Unit name is the unit in which ActualInvNum is counted; ProductTotalPrice is stored as sent,
    /// not computed from the quantity and price.
    /// </summary>
    [JsonProperty("unitName")]
    public string UnitName { get; set; }

    /// <summary>
    ///     供应商
    /// </summary>
    [JsonProperty("supplierName")]
    public string SupplierName { get; set; }

    /// <summary>
    ///     批次号
    /// </summary>
    [JsonProperty("batchNo")]
    public string BatchNo { get; set; }

    /// <summary>
    ///     生产日期
    /// </summary>
    [JsonProperty("productProductionTime")]
    public string ProductProductionTime { get; set; }

    /// <summary>
    ///     数量
    /// </summary>
    [JsonProperty("actualInvNum")]
    public string ActualInvNum { get; set; }

    /// <summary>
    ///     进价
    /// </summary>
    [JsonProperty("productPurchasePrice")]
    public string ProductPurchasePrice { get; set; }

    /// <summary>
    ///     金额
    /// </summary>
    [JsonProperty("productTotalPrice")]
    public string ProductTotalPrice { get; set; }
}
