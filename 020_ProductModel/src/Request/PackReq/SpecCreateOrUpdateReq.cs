using Newtonsoft.Json;

namespace Product.Model.Request.PackReq;

/// <summary>
///     创建（修改）组装商品请求
/// </summary>
public class SpecCreateOrUpdateReq
{
}
