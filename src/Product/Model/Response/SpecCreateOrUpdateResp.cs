/*
 * Result of saving an assembled product: its id and the slave id, both kept as strings.
 */
using Newtonsoft.Json;

namespace Product.Model.Response;

/// <summary>
///     创建（修改）组装商品结果
/// </summary>
public class SpecCreateOrUpdateResp
{
    [JsonProperty("id")]
    public string Id { get; set; }

    [JsonProperty("slaveId")]
    public string SlaveId { get; set; }
}
