/*
 * One replenishment page; if the records field is missing from the JSON, the list stays null.
 */
using Newtonsoft.Json;

namespace Product.Model.Response;

/// <summary>
///     补货列表
/// </summary>
public class InvReplenishWarningResesultModel : ProductResBase
{
    [JsonProperty("records")]
    public List<InvReplenishWarningData> records { get; set; }
}
