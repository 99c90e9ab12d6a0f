/*
 * One line of a loss report: product, batch, production date, loss quantity, unit price and total,
 * all as text. Id is a non-nullable long, unlike the nullable Id of InvWasteListData.
 */
using Newtonsoft.Json;

namespace Product.Model.Response;

/// <summary>
///     报损单商品
/// </summary>
public class InvWasteDetailData
{
    /// <summary>
    /// If the field is absent, Id stays 0; a JSON null here makes Newtonsoft throw when
    /// deserializing.
    /// </summary>
    [JsonProperty("id")]
    public long Id { get; set; }

    [JsonProperty("productName")]
    public string ProductName { get; set; }

    [JsonProperty("productBarCode")]
    public string ProductBarCode { get; set; }

    [JsonProperty("coverImageAddress")]
    public string CoverImageAddress { get; set; }

    [JsonProperty("unitName")]
    public string UnitName { get; set; }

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
    ///     报损数量
    /// </summary>
    [JsonProperty("wasteQuantity")]
    public string WasteQuantity { get; set; }

    /// <summary>
    ///     报损单价
    /// </summary>
    [JsonProperty("wastePrice")]
    public string WastePrice { get; set; }

    /// <summary>
    ///     报损金额
    /// </summary>
    [JsonProperty("wasteTotalPrice")]
    public string WasteTotalPrice { get; set; }
}
