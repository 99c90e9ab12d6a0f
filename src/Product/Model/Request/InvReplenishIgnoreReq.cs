/*
 * Marks a product spec to be ignored for replenishment; both ids travel as strings, not long.
 */
using Newtonsoft.Json;

namespace Product.Model.Request;

/// <summary>
///     补货忽略设置请求
/// </summary>
public class InvReplenishIgnoreReq
{
    [JsonProperty("productId")]
    public string ProductId { get; set; }

    [JsonProperty("productSpecId")]
    public string ProductSpecId { get; set; }
}
