using Newtonsoft.Json;
using Order.Core.Response;

namespace Product.Model.Response;

/// <summary>
///     商品模块响应基类（code、success、message）
/// </summary>
public class ProductResBase : OrderResBase
{
}

/// <summary>
///     商品返回
/// </summary>
public class ProductResBase<T> : ProductResBase
{
    /// <summary>
    ///     数据项
    /// </summary>
    [JsonProperty("data")]
    public T Data { get; set; }

    /// <summary>
    ///     保存商品后由 data 解析出的各表 id
    /// </summary>
    [JsonIgnore]
    public List<ProductResponse> ResponseData { get; set; }
}
