/*
 * Packing-record list reply: the JSON data object is read as a RecordPage of
 * PackageRecordListResp.
 */
using Newtonsoft.Json;
using Product.Model.Response;

namespace Product.Model.Response.PackRes;

/// <summary>
///     装箱记录列表返回
/// </summary>
public class RecordListResp : ProductResBase
{
    [JsonProperty("data")]
    public RecordPage<PackageRecordListResp> ActualData { get; set; }
}
