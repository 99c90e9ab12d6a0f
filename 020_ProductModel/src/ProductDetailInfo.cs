using Newtonsoft.Json;

namespace Product.Model;

/// <summary>
///     商品详情
/// </summary>
public class ProductDetailInfo
{
}
