using Newtonsoft.Json;

namespace Product.Model.Response;

/// <summary>
///     入库单
/// </summary>
public class ReceiptListData
{
    [JsonProperty("id")]
    public long? Id { get; set; }

    /// <summary>
    ///     单号
    /// </summary>
    [JsonProperty("receiptNo")]
    public string ReceiptNo { get; set; }

    /// <summary>
    ///     业务类型名称
    /// </summary>
    [JsonProperty("businessTypeConvert")]
    public string BusinessTypeConvert { get; set; }

    /// <summary>
    ///     操作人
    /// </summary>
    [JsonProperty("createUser")]
    public string CreateUser { get; set; }

    /// <summary>
    ///     创建时间
    /// </summary>
    [JsonProperty("createTime")]
    public string CreateTime { get; set; }

    /// <summary>
    ///     商品种类数
    /// </summary>
    [JsonProperty("productCategoryNum")]
    public string ProductCategoryNum { get; set; }

    /// <summary>
    ///     数量
    /// </summary>
    [JsonProperty("total")]
    public string Total { get; set; }

    /// <summary>
    ///     金额
    /// </summary>
    [JsonProperty("totalPrice")]
    public string TotalPrice { get; set; }

    /// <summary>
    ///     单据商品
    /// </summary>
    [JsonProperty("receiptList")]
    public List<ReceiptDetailData> ReceiptList { get; set; }
}
