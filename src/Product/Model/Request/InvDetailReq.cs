/*
 * Requests the detail lines of one sheet; both ids here are strings, unlike the long ids in some
 * other requests.
 */
using Newtonsoft.Json;

namespace Product.Model.Request;

/// <summary>
///     单据明细请求
/// </summary>
public class InvDetailReq
{
    [JsonProperty("id")]
    public string id { get; set; }

    [JsonProperty("pageSize")]
    public int pageSize { get; set; }

    [JsonProperty("lastId")]
    public string lastId { get; set; }
}
