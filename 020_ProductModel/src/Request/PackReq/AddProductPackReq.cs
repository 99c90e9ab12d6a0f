using Newtonsoft.Json;

namespace Product.Model.Request.PackReq;

/// <summary>
///     商品装箱请求
/// </summary>
public class AddProductPackReq
{
}
