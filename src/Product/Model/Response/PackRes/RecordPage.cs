/*
 * Generic page wrapper; only the records array is mapped, and other paging keys are ignored.
 */
using Newtonsoft.Json;

namespace Product.Model.Response.PackRes;

/// <summary>
///     分页记录
/// </summary>
public class RecordPage<T>
{
    [JsonProperty("records")]
    public List<T> Records { get; set; }
}
