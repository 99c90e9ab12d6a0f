using Newtonsoft.Json;

namespace Product.Model.Response;

/// <summary>
///     入库单明细
/// </summary>
public class ReceiptListDetailResultModel : ProductResBase
{
    [JsonProperty("id")]
    public string Id { get; set; }

    /// <summary>
    ///     单号
    /// </summary>
    [JsonProperty("receiptNo")]
    public string ReceiptNo { get; set; }

    /// <summary>
    ///     业务单号
    /// </summary>
    [JsonProperty("businessNo")]
    public string BusinessNo { get; set; }

    /// <summary>
    ///     业务类型
    /// </summary>
    [JsonProperty("businessType")]
    public string BusinessType { get; set; }

    /// <summary>
    ///     业务类型名称
    /// </summary>
    [JsonProperty("businessTypeConvert")]
    public string BusinessTypeConvert { get; set; }

    /// <summary>
    ///     操作类型
    /// </summary>
    [JsonProperty("operateType")]
    public string OperateType { get; set; }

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
    ///     备注
    /// </summary>
    [JsonProperty("remark")]
    public string Remark { get; set; }

    /// <summary>
    ///     单据商品
    /// </summary>
    [JsonProperty("receiptList")]
    public List<ReceiptDetailData> ReceiptList { get; set; }
}
