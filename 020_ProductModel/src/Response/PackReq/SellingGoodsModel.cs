using Newtonsoft.Json;
using Product.Model.Response.PackRes;

namespace Product.Model.Response.PackReq;

/// <summary>
///     拆零卖货返回
/// </summary>
public class SellingGoodsModel : ProductResBase
{
    [JsonProperty("data")]
    public OpenProductUnPackResp ActualData { get; set; }
}
