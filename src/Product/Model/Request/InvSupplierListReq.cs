/*
 * Filters the supplier list by a single free-text search value.
 */
using Newtonsoft.Json;

namespace Product.Model.Request;

/// <summary>
///     供应商列表请求
/// </summary>
public class InvSupplierListReq
{
    [JsonProperty("searchValue")]
    public string SearchValue { get; set; }
}
