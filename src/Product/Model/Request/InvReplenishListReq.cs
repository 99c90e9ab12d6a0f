/*
 * Pages the replenishment list; an unset PageNum or PageSize serializes as 0.
 */
using Newtonsoft.Json;

namespace Product.Model.Request;

/// <summary>
///     补货列表请求
/// </summary>
public class InvReplenishListReq
{
    [JsonProperty("pageNum")]
    public int PageNum { get; set; }

    [JsonProperty("pageSize")]
    public int PageSize { get; set; }
}
