/*
 * Holds the waste-order list reply; ListDatas is never read from or written to JSON.
 */
using Newtonsoft.Json;

namespace Product.Model.Response;

/// <summary>
///     报损单列表
/// </summary>
public class InvWasteListResultModel : ProductResBase
{
    [JsonIgnore]
    public List<InvWasteListData> ListDatas { get; set; }
}
