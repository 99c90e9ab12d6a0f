/*
 * Looks up one batch's shelf-life settings by batch number.
 */
using Newtonsoft.Json;

namespace Product.Model.Request;

/// <summary>
///     批次信息查询请求
/// </summary>
public class SelectProductProductionTimeReq
{
    [JsonProperty("batchNo")]
    public string batchNo { get; set; }
}
