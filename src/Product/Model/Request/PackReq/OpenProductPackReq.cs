/*
 * Names the case product and spec to unpack or check; Num is decimal, so a fractional count such
 * as 0.5 can be sent.
 */
using Newtonsoft.Json;

namespace Product.Model.Request.PackReq;

/// <summary>
///     手动拆包/并柜校验请求
/// </summary>
public class OpenProductPackReq
{
    [JsonProperty("masterId")]
    public long MasterId { get; set; }

    [JsonProperty("masterSpecId")]
    public long MasterSpecId { get; set; }

    /// <summary>
    ///     箱数
    /// </summary>
    [JsonProperty("num")]
    public decimal Num { get; set; }
}
