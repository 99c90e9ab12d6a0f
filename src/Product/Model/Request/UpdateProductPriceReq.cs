/*
 * Sets a product's sale and purchase prices as decimals, so both always carry a number.
 */
using Newtonsoft.Json;

namespace Product.Model.Request;

/// <summary>
///     修改商品价格请求
/// </summary>
public class UpdateProductPriceReq
{
    [JsonProperty("productId")]
    public long ProductId { get; set; }

    [JsonProperty("salePrice")]
    public decimal SalePrice { get; set; }

    [JsonProperty("purPrice")]
    public decimal PurPrice { get; set; }

    /// <summary>
    /// Nullable, so the member price can be sent as null while the other two prices cannot.
    /// </summary>
    [JsonProperty("vipPrice")]
    public decimal? VipPrice { get; set; }
}
