using Newtonsoft.Json;

namespace Product.Model.Request.PackReq;

/// <summary>
///     手动拆包/并柜校验请求
/// </summary>
public class OpenProductPackReq
{
}
