/*
 * Names one product by product id and spec id; SpecCreateOrUpdateReq uses it for the master and
 * slave entries.
 */
using Newtonsoft.Json;

namespace Product.Model.Request.PackReq;

/// <summary>
///     组装商品中的商品
/// </summary>
public class ProductBean
{
    [JsonProperty("productId")]
    public long ProductId { get; set; }

    [JsonProperty("specId")]
    public long SpecId { get; set; }
}
