/*
 * Receipt list reply; ListDatas is skipped by JSON and stays null unless assigned.
 */
using Newtonsoft.Json;

namespace Product.Model.Response;

/// <summary>
///     入库单列表
/// </summary>
public class ReceiptListResultModel : ProductResBase
{
    [JsonIgnore]
    public List<ReceiptListData> ListDatas { get; set; }
}
