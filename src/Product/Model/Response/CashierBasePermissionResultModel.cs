/*
 * Groups the cashier's inventory authority settings with its product permission switches, read and
 * written by Newtonsoft.Json under camelCase keys.
 */
using Newtonsoft.Json;

namespace Product.Model.Response;

/// <summary>
///   收银端基础权限
/// </summary>
public class CashierBasePermissionResultModel
{
    /// <summary>
    /// When this is null, serializing leaves the key out instead of writing null.
    /// </summary>
    [JsonProperty("inventoryAuthorityResp", NullValueHandling = NullValueHandling.Ignore)]
    public InventoryAuthorityResp InventoryAuthorityResp { get; set; }

    /// <summary>
    ///   商品权限
    /// </summary>
    [JsonProperty("productPermission", NullValueHandling = NullValueHandling.Ignore)]
    public ProductPermission ProductPermission { get; set; }
}
