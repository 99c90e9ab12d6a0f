using Newtonsoft.Json;

namespace Product.Model.Request.PackReq;

/// <summary>
///     商品拆零开关请求
/// </summary>
public class OpenProductAutoPackSwitchReq
{
}
