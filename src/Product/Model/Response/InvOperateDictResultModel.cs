using Newtonsoft.Json;

namespace Product.Model.Response;

/// <summary>
///     库存下拉操作项
/// </summary>
public class InvOperateDictResultModel
{
    /// <summary>
    ///     业务类型
    /// </summary>
    [JsonProperty("businessType")]
    public int? BusinessType { get; set; }

    /// <summary>
    ///     操作类型
    /// </summary>
    [JsonProperty("operateType")]
    public string OperateType { get; set; }

    /// <summary>
    ///     操作名称
    /// </summary>
    [JsonProperty("operateName")]
    public string OperateName { get; set; }
}
