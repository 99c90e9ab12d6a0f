using Newtonsoft.Json;

namespace Product.Model.Response;

/// <summary>
///     报损单
/// </summary>
public class InvWasteListData
{
    [JsonProperty("id")]
    public long? Id { get; set; }

    /// <summary>
    ///     报损单号
    /// </summary>
    [JsonProperty("wasteNo")]
    public string WasteNo { get; set; }

    /// <summary>
    ///     报损类型
    /// </summary>
    [JsonProperty("wasteTypeConvert")]
    public string WasteTypeConvert { get; set; }

    /// <summary>
    ///     操作人
    /// </summary>
    [JsonProperty("createUser")]
    public string CreateUser { get; set; }

    /// <summary>
    ///     报损时间
    /// </summary>
    [JsonProperty("wasteTime")]
    public string WasteTime { get; set; }

    /// <summary>
    ///     报损种类数
    /// </summary>
    [JsonProperty("wasteSpecies")]
    public int WasteSpecies { get; set; }

    /// <summary>
    ///     报损数量
    /// </summary>
    [JsonProperty("total")]
    public string Total { get; set; }

    /// <summary>
    ///     报损金额
    /// </summary>
    [JsonProperty("totalPrice")]
    public string TotalPrice { get; set; }

    /// <summary>
    ///     报损商品
    /// </summary>
    [JsonProperty("wasteList")]
    public List<InvWasteDetailData> WasteList { get; set; }
}
