using Newtonsoft.Json;

namespace Product.Model.Request.PackReq;

/// <summary>
///     商品拆零开关请求
/// </summary>
public class OpenProductAutoPackSwitchReq
{
    /// <summary>
    ///     1开启 0关闭
    /// </summary>
    [JsonProperty("autoUnpack")]
    public int AutoUnpack { get; set; }
}
