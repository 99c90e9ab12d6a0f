using Newtonsoft.Json;

namespace Product.Model.Request;

/// <summary>
///     商品数量查询请求
/// </summary>
public class OpenQueryQuantityReq
{
}
