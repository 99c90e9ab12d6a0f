/*
 * Request body for AI image generation. Each JsonProperty pins the wire name, so renaming a
 * property does not change the JSON.
 */
using Newtonsoft.Json;

namespace Product.Model.Request;

/// <summary>
///     AI生成图片请求
/// </summary>
public class AiCreateImageRequest
{
    [JsonProperty("imgCategory")]
    public int imgCategory { get; set; }

    [JsonProperty("imgName")]
    public string imgName { get; set; }

    [JsonProperty("imgNumber")]
    public int imgNumber { get; set; }

    [JsonProperty("otherPrompt")]
    public string otherPrompt { get; set; }
}
