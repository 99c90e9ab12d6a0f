/*
 * Lists the spec ids whose PLU data is requested.
 */
using Newtonsoft.Json;

namespace Product.Model.Request;

/// <summary>
///     商品PLU信息查询请求
/// </summary>
public class ProductPluUpdateReq
{
    [JsonProperty("specIds")]
    public List<long> SpecIds { get; set; }
}
