using Newtonsoft.Json;

namespace Product.Model.Request.PackReq;

/// <summary>
///     删除组装商品规格请求
/// </summary>
public class DeleteSpecReq
{
}
