using Newtonsoft.Json;

namespace Product.Model.Request.PackReq;

/// <summary>
///     商品关系列表请求
/// </summary>
public class ProductRelationListReq
{
}
