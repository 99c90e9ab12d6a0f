/*
 * Result of breaking a master product into slave products: how much the master spec's stock fell,
 * and how much the slave spec's stock rose.
 */
using Newtonsoft.Json;

namespace Product.Model.Response.PackRes;

/// <summary>
///     拆零卖货结果
/// </summary>
public class OpenProductUnPackResp
{
    /// <summary>
    /// The master ids name the larger product whose stock drops by MasterReduceNum.
    /// </summary>
    [JsonProperty("masterId")]
    public long MasterId { get; set; }

    [JsonProperty("masterSpecId")]
    public long MasterSpecId { get; set; }

    /// <summary>
    ///     大商品减少数量
    /// </summary>
    [JsonProperty("masterReduceNum")]
    public decimal MasterReduceNum { get; set; }

    /// <summary>
    /// The slave ids name the smaller product whose stock rises by SlaveProductAddNum.
    /// </summary>
    [JsonProperty("slaveProductId")]
    public long SlaveProductId { get; set; }

    [JsonProperty("slaveProductSpecId")]
    public long SlaveProductSpecId { get; set; }

    /// <summary>
    ///     小商品增加数量
    /// </summary>
    [JsonProperty("slaveProductAddNum")]
    public decimal SlaveProductAddNum { get; set; }
}
