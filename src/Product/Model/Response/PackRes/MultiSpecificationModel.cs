/*
 * Multi-spec list reply: the JSON data object is read as a page of SpecRecordListResp records.
 */
using Newtonsoft.Json;
using Product.Model.Response;

namespace Product.Model.Response.PackRes;

/// <summary>
///     多规格列表返回
/// </summary>
public class MultiSpecificationModel : ProductResBase
{
    [JsonProperty("data")]
    public RecordPage<SpecRecordListResp> ActualData { get; set; }
}
