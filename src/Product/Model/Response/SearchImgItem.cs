using Newtonsoft.Json;

namespace Product.Model.Response;

/// <summary>
///     搜索到的图片
/// </summary>
public class SearchImgItem
{
    [JsonProperty("url")]
    public string url { get; set; }

    /// <summary>
    ///     是否AI生成
    /// </summary>
    [JsonProperty("aiPainting")]
    public bool aiPainting { get; set; }
}
