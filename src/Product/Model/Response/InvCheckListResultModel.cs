/*
 * ListDatas is JsonIgnore, so Newtonsoft never fills or writes it; any value must be set in code.
 */
using Newtonsoft.Json;

namespace Product.Model.Response;

/// <summary>
///     盘点单列表
/// </summary>
public class InvCheckListResultModel : ProductResBase
{
    [JsonIgnore]
    public List<InvCheckListData> ListDatas { get; set; }
}
