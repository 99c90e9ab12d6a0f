/*
 * Queries one product's price change history by time range, operator and change type, paged by
 * PageNum and PageSize.
 */
using Newtonsoft.Json;

namespace Product.Model.Request;

/// <summary>
///     调价记录查询请求
/// </summary>
public class OpenPriceChangeReq
{
    [JsonProperty("productId")]
    public long ProductId { get; set; }

    [JsonProperty("startTime")]
    public string StartTime { get; set; }

    [JsonProperty("endTime")]
    public string EndTime { get; set; }

    [JsonProperty("createUser")]
    public string CreateUser { get; set; }

    /// <summary>
    /// Plain text, so the value must match the expected spelling exactly.
    /// </summary>
    [JsonProperty("priceHistoryTypeEnum")]
    public string PriceHistoryTypeEnum { get; set; }

    [JsonProperty("pageNum")]
    public int PageNum { get; set; }

    [JsonProperty("pageSize")]
    public int PageSize { get; set; }
}
