/*
 * Paged query for near-expiry items, filtered by status text and a search string; Newtonsoft
 * writes unset strings as null unless the settings ignore nulls.
 */
using Newtonsoft.Json;

namespace Product.Model.Request;

/// <summary>
///     临期商品列表请求
/// </summary>
public class ExpireListReq
{
    [JsonProperty("pageNum")]
    public int PageNum { get; set; }

    [JsonProperty("pageSize")]
    public int PageSize { get; set; }

    /// <summary>
    ///     临期状态
    /// </summary>
    [JsonProperty("status")]
    public string Status { get; set; }

    /// <summary>
    ///     搜索内容
    /// </summary>
    [JsonProperty("input")]
    public string Input { get; set; }
}
