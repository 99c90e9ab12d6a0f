/*
 * Stock-list reply; the InventoryInfoReq list is skipped by JSON and stays null unless assigned.
 */
using Newtonsoft.Json;

namespace Product.Model.Response;

/// <summary>
///     库存列表查询结果
/// </summary>
public class InventoryInfoResultModel : ProductResBase
{
    [JsonIgnore]
    public List<InventoryInfoReq> InventoryInfoReq { get; set; }
}
