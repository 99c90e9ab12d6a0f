/*
 * Asks to split cases so that NeedNum units of the given slave product and spec can be sold; all
 * three values travel as strings.
 */
using Newtonsoft.Json;

namespace Product.Model.Request.PackReq;

/// <summary>
///     拆零卖货请求
/// </summary>
public class OpenProductUnPackToSaleReq
{
    /// <summary>
    ///     需要的单品数量
    /// </summary>
    [JsonProperty("needNum")]
    public string NeedNum { get; set; }

    [JsonProperty("slaveProductId")]
    public string SlaveProductId { get; set; }

    [JsonProperty("slaveProductSpecId")]
    public string SlaveProductSpecId { get; set; }
}
