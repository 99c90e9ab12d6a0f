/*
 * Image search reply: the JSON list array becomes SearchImgItem entries.
 */
using Newtonsoft.Json;

namespace Product.Model.Response;

/// <summary>
///     图片搜索结果
/// </summary>
public class SearchImgResult
{
    [JsonProperty("list")]
    public List<SearchImgItem> list { get; set; }
}
