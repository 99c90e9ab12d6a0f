using Newtonsoft.Json;

namespace Product.Model.Response;

/// <summary>
///     排序项
/// </summary>
public class QuerySort
{
    /// <summary>
    ///     排序字段
    /// </summary>
    [JsonProperty("column")]
    public string Column { get; set; }

    /// <summary>
    ///     是否升序
    /// </summary>
    [JsonProperty("asc")]
    public bool Asc { get; set; }
}
