using Newtonsoft.Json;

namespace Product.Model.Response;

/// <summary>
///     盘点单明细
/// </summary>
public class InvCheckDetailListResultModel : ProductResBase
{
    [JsonProperty("id")]
    public long? Id { get; set; }

    /// <summary>
    ///     盘点单号
    /// </summary>
    [JsonProperty("checkNo")]
    public string CheckNo { get; set; }

    /// <summary>
    ///     盘点类型
    /// </summary>
    [JsonProperty("checkTypeConvert")]
    public string CheckTypeConvert { get; set; }

    /// <summary>
    ///     操作人
    /// </summary>
    [JsonProperty("createUser")]
    public string CreateUser { get; set; }

    /// <summary>
    ///     盘点时间
    /// </summary>
    [JsonProperty("operateTime")]
    public string OperateTime { get; set; }

    /// <summary>
    ///     原因
    /// </summary>
    [JsonProperty("reason")]
    public string Reason { get; set; }

    /// <summary>
    ///     盘点商品数
    /// </summary>
    [JsonProperty("total")]
    public string Total { get; set; }

    /// <summary>
    ///     盘点金额
    /// </summary>
    [JsonProperty("totalPrice")]
    public string TotalPrice { get; set; }

    /// <summary>
    ///     盘点商品
    /// </summary>
    [JsonProperty("checkList")]
    public List<InvCheckDetailData> CheckList { get; set; }
}
