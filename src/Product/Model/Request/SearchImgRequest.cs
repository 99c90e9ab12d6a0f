/*
 * Searches images by name, with maxImgSize limiting image size.
 */
using Newtonsoft.Json;

namespace Product.Model.Request;

/// <summary>
///     图片搜索请求
/// </summary>
public class SearchImgRequest
{
    [JsonProperty("searchName")]
    public string searchName { get; set; }

    /// <summary>
    /// Stays 0 unless the caller sets it.
    /// </summary>
    [JsonProperty("maxImgSize")]
    public int maxImgSize { get; set; }
}
