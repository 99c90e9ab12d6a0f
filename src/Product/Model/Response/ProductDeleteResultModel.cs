using Newtonsoft.Json;

namespace Product.Model.Response;

/// <summary>
///     删除商品结果
/// </summary>
public class ProductDeleteResultModel
{
    /// <summary>
    ///     1 需要确认
    /// </summary>
    [JsonProperty("type")]
    public int Type { get; set; }

    /// <summary>
    ///     提示信息
    /// </summary>
    [JsonProperty("msg")]
    public string Msg { get; set; }
}
