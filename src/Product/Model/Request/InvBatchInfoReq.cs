/*
 * Lists the spec ids to query; an unset list serializes as null.
 */
using Newtonsoft.Json;

namespace Product.Model.Request;

/// <summary>
///     库存列表查询请求
/// </summary>
public class InvBatchInfoReq
{
    [JsonProperty("productSpecIdList")]
    public List<long> productSpecIdList { get; set; }
}
