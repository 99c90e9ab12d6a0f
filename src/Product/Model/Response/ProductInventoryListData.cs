/*
 * Stock-check page: the JSON records array becomes a list of bindable ProductInventoryDto lines.
 */
using Newtonsoft.Json;
using Product.Model.Stock;

namespace Product.Model.Response;

/// <summary>
///     盘点商品分页
/// </summary>
public class ProductInventoryListData
{
    [JsonProperty("records")]
    public List<ProductInventoryDto> ProductInventoryDtoList { get; set; }
}
