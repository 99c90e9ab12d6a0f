/*
 * Holds one product spec's stock in one store and tenant; the quantity and both purchase prices
 * are kept as text, not numbers.
 */
using Newtonsoft.Json;

namespace Product.Model.Response;

/// <summary>
///     商品库存信息
/// </summary>
public class InventoryInfoReq
{
    /// <summary>
    /// The product id and spec id together identify the stocked item; if a JSON key is missing, the
    /// value stays 0.
    /// </summary>
    [JsonProperty("productId")]
    public long ProductId { get; set; }

    [JsonProperty("productSpecId")]
    public long ProductSpecId { get; set; }

    [JsonProperty("storeId")]
    public long StoreId { get; set; }

    [JsonProperty("tenantId")]
    public long TenantId { get; set; }

    /// <summary>
    ///     库存数量
    /// </summary>
    [JsonProperty("invQuantity")]
    public string InvQuantity { get; set; }

    /// <summary>
    ///     平均进价
    /// </summary>
    [JsonProperty("avgPurchasePrice")]
    public string AvgPurchasePrice { get; set; }

    /// <summary>
    ///     最近进价
    /// </summary>
    [JsonProperty("lastPurchasePrice")]
    public string LastPurchasePrice { get; set; }
}
