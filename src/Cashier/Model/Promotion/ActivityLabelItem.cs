/*
 * Maps the JSON "type" and "desc" fields onto a label's Type and Desc.
 */
using Newtonsoft.Json;

namespace Cashier.Model.Promotion;

public class ActivityLabelItem 
{
    [JsonProperty("type")]
    public string Type { get; set; }

    [JsonProperty("desc")]
    public string Desc { get; set; }
}
