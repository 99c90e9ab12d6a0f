using Newtonsoft.Json;

namespace Product.Model.Request.PackReq;

/// <summary>
///     拆零卖货请求
/// </summary>
public class OpenProductUnPackToSaleReq
{
}
