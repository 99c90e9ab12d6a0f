/*
 * Maps the JSON keys supplierId and supplierName; a missing id stays null.
 */
using Newtonsoft.Json;

namespace Product.Model;

/// <summary>
///     供应商
/// </summary>
public class InvSupplierVo
{
    [JsonProperty("supplierId")]
    public long? SupplierId { get; set; }

    [JsonProperty("supplierName")]
    public string SupplierName { get; set; }
}
