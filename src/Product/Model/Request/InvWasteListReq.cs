/*
 * Filters loss reports by time range, loss type and report number, with paging from PageNum and
 * PageSize. Times, type and LastId are plain strings, so callers must format them the way the
 * receiving service expects.
 */
using Newtonsoft.Json;

namespace Product.Model.Request;

/// <summary>
///     报损单列表请求
/// </summary>
public class InvWasteListReq
{
    [JsonProperty("pageNum")]
    public int PageNum { get; set; }

    [JsonProperty("pageSize")]
    public int PageSize { get; set; }

    [JsonProperty("startTime")]
    public string StartTime { get; set; }

    [JsonProperty("endTime")]
    public string EndTime { get; set; }

    [JsonProperty("wasteType")]
    public string WasteType { get; set; }

    [JsonProperty("wasteNo")]
    public string WasteNo { get; set; }

    [JsonProperty("lastId")]
    public string LastId { get; set; }
}
