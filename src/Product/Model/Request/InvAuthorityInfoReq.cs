/*
 * Sends one spec id; if it is not set, it serializes as 0.
 */
using Newtonsoft.Json;

namespace Product.Model.Request;

/// <summary>
///     单商品库存权限查询请求
/// </summary>
public class InvAuthorityInfoReq
{
    [JsonProperty("productSpecId")]
    public long productSpecId { get; set; }
}
