using Newtonsoft.Json;

namespace Product.Model.Request;

/// <summary>
///     库存列表下拉操作项请求
/// </summary>
public class InvOperateDictReq
{
    /// <summary>
    ///     出入库标识 1出库 2入库
    /// </summary>
    [JsonProperty("invFlag")]
    public int? InvFlag { get; set; }

    /// <summary>
    ///     业务模式
    /// </summary>
    [JsonProperty("businessMode")]
    public int? BusinessMode { get; set; }

    /// <summary>
    ///     业务类型
    /// </summary>
    [JsonProperty("businessType")]
    public int? BusinessType { get; set; }
}
