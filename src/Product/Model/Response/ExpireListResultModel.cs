using Newtonsoft.Json;

namespace Product.Model.Response;

/// <summary>
///     即将过期列表Resp
/// </summary>
public class ExpireListResultModel : ProductResBase
{
    /// <summary>
    ///     countId
    /// </summary>
    [JsonProperty("countId", NullValueHandling = NullValueHandling.Ignore)]
    public string? CountId { get; set; }

    /// <summary>
    ///     当前页数
    /// </summary>
    [JsonProperty("current", NullValueHandling = NullValueHandling.Ignore)]
    public string? Current { get; set; }

    /// <summary>
    ///     hitCount
    /// </summary>
    [JsonProperty("hitCount", NullValueHandling = NullValueHandling.Ignore)]
    public string? HitCount { get; set; }

    /// <summary>
    ///     maxLimit
    /// </summary>
    [JsonProperty("maxLimit", NullValueHandling = NullValueHandling.Ignore)]
    public string? MaxLimit { get; set; }

    /// <summary>
    ///     optimizeCountSql
    /// </summary>
    [JsonProperty("optimizeCountSql", NullValueHandling = NullValueHandling.Ignore)]
    public string? OptimizeCountSql { get; set; }

    /// <summary>
    ///     Orders
    /// </summary>
    [JsonProperty("orders", NullValueHandling = NullValueHandling.Ignore)]
    public List<QuerySort> Orders { get; set; }

    /// <summary>
    ///     总页数
    /// </summary>
    [JsonProperty("pages", NullValueHandling = NullValueHandling.Ignore)]
    public string? Pages { get; set; }

    /// <summary>
    ///     即将过期记录列表
    /// </summary>
    [JsonProperty("records", NullValueHandling = NullValueHandling.Ignore)]
    public List<ExpireListResp> ExpireList { get; set; }

    /// <summary>
    ///     searchCount
    /// </summary>
    [JsonProperty("searchCount", NullValueHandling = NullValueHandling.Ignore)]
    public string? SearchCount { get; set; }

    /// <summary>
    ///     每页显示的记录数
    /// </summary>
    [JsonProperty("size", NullValueHandling = NullValueHandling.Ignore)]
    public string? Size { get; set; }

    /// <summary>
    ///     总记录数
    /// </summary>
    [JsonProperty("total", NullValueHandling = NullValueHandling.Ignore)]
    public string? Total { get; set; }
}
