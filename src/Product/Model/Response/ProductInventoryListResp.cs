/*
 * Stock-check list reply whose data object holds the paged ProductInventoryDto records.
 */
using Newtonsoft.Json;

namespace Product.Model.Response;

/// <summary>
///     盘点商品列表
/// </summary>
public class ProductInventoryListResp : ProductResBase
{
    [JsonProperty("data")]
    public ProductInventoryListData ActualData { get; set; }
}
