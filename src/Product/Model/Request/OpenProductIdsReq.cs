/*
 * Carries product ids for a bulk action; deleteConfirmFlag defaults to false, so confirmation is
 * sent only when the caller sets it.
 */
using Newtonsoft.Json;

namespace Product.Model.Request;

/// <summary>
///     商品Id列表请求
/// </summary>
public class OpenProductIdsReq
{
    [JsonProperty("productIds")]
    public List<long> productIds { get; set; }

    /// <summary>
    ///     确认删除
    /// </summary>
    [JsonProperty("deleteConfirmFlag")]
    public bool deleteConfirmFlag { get; set; }
}
