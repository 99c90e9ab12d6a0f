using Newtonsoft.Json;

namespace Product.Model.Request.PackReq;

/// <summary>
///     创建（修改）组装商品请求
/// </summary>
public class SpecCreateOrUpdateReq
{
    /// <summary>
    ///     组装记录id，新增为空
    /// </summary>
    [JsonProperty("id")]
    public long? Id { get; set; }

    /// <summary>
    ///     主商品
    /// </summary>
    [JsonProperty("masterProduct")]
    public ProductBean MasterProduct { get; set; }

    /// <summary>
    ///     子商品
    /// </summary>
    [JsonProperty("slaveProduct")]
    public List<ProductBean> SlaveProduct { get; set; }
}
