/*
 * Pages the stocktake product list, with Type choosing the condition; if Type is not set, 0 is
 * sent.
 */
using Newtonsoft.Json;

namespace Product.Model.Request;

/// <summary>
///     盘点商品列表请求
/// </summary>
public class ProductInventoryListReq
{
    /// <summary>
    ///     条件类型（ConditionType）
    /// </summary>
    [JsonProperty("type")]
    public int Type { get; set; }

    [JsonProperty("pageNum")]
    public int PageNum { get; set; }

    [JsonProperty("pageSize")]
    public int PageSize { get; set; }
}
