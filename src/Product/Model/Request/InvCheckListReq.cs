/*
 * Filters stocktake sheets by time range, check type and sheet number, with paging from pageNum
 * and pageSize. Times and lastId are plain strings, so callers must format them the way the
 * receiving service expects.
 */
using Newtonsoft.Json;

namespace Product.Model.Request;

/// <summary>
///     盘点单列表请求
/// </summary>
public class InvCheckListReq
{
    [JsonProperty("pageNum")]
    public int pageNum { get; set; }

    [JsonProperty("pageSize")]
    public int pageSize { get; set; }

    [JsonProperty("startTime")]
    public string startTime { get; set; }

    [JsonProperty("endTime")]
    public string endTime { get; set; }

    [JsonProperty("checkType")]
    public string checkType { get; set; }

    [JsonProperty("checkNo")]
    public string checkNo { get; set; }

    [JsonProperty("lastId")]
    public string lastId { get; set; }
}
