using Newtonsoft.Json;

namespace Product.Model.Response;

/// <summary>
///     商品库存类：data 为 JSON 文本，DataList 每次读取都重新解析
/// </summary>
public class ProductStockResBase<T> : ProductResBase
{
    /// <summary>
    ///     数据项
    /// </summary>
    [JsonProperty("data")]
    public string Data { get; set; }

    [JsonIgnore]
    public List<T> DataList => ConvertList();

    /// <summary>
    ///     只解析以 "[{" 开头的文本，其它情况返回空列表
    /// </summary>
    public List<T> ConvertList()
    {
        if (!string.IsNullOrEmpty(Data) && Data.TrimStart().StartsWith("[{"))
        {
            return JsonConvert.DeserializeObject<List<T>>(Data);
        }
        return new List<T>();
    }
}
