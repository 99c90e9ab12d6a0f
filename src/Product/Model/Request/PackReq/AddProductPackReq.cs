/*
 * Creates or edits a link between a case and a single item. The master product and spec are the
 * case, ProductId and ProductSpecId are the single item, and Total is how many items fill one
 * case. Names travel with the ids, and Total is text, so a count such as 12 must be parsed before
 * use.
 */
using Newtonsoft.Json;

namespace Product.Model.Request.PackReq;

/// <summary>
///     商品装箱请求
/// </summary>
public class AddProductPackReq
{
    /// <summary>
    ///     装箱记录id，修改时传
    /// </summary>
    [JsonProperty("id")]
    public string Id { get; set; }

    /// <summary>
    ///     箱商品id
    /// </summary>
    [JsonProperty("masterProductId")]
    public long MasterProductId { get; set; }

    [JsonProperty("masterProductName")]
    public string MasterProductName { get; set; }

    [JsonProperty("masterProductSpecId")]
    public long MasterProductSpecId { get; set; }

    /// <summary>
    ///     单品id
    /// </summary>
    [JsonProperty("productId")]
    public long ProductId { get; set; }

    [JsonProperty("productName")]
    public string ProductName { get; set; }

    [JsonProperty("productSpecId")]
    public long ProductSpecId { get; set; }

    /// <summary>
    /// Ties the link to one store.
    /// </summary>
    [JsonProperty("storeId")]
    public long StoreId { get; set; }

    /// <summary>
    ///     一箱包含的单品数量
    /// </summary>
    [JsonProperty("total")]
    public string Total { get; set; }
}
