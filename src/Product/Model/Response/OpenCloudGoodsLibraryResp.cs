using Newtonsoft.Json;

namespace Product.Model.Response;

/// <summary>
///   开放端云端货架寻找对象
/// </summary>
public class OpenCloudGoodsLibraryResp
{
    /// <summary>
    ///   条码
    /// </summary>
    [JsonProperty("barcode", NullValueHandling = NullValueHandling.Ignore)]
    public string? Barcode { get; set; }

    /// <summary>
    ///   品牌 ID
    /// </summary>
    [JsonProperty("brandId", NullValueHandling = NullValueHandling.Ignore)]
    public long? BrandId { get; set; }

    /// <summary>
    ///   品牌名称
    /// </summary>
    [JsonProperty("brandName", NullValueHandling = NullValueHandling.Ignore)]
    public string? BrandName { get; set; }

    /// <summary>
    ///   产地
    /// </summary>
    [JsonProperty("made_in", NullValueHandling = NullValueHandling.Ignore)]
    public string? MadeIn { get; set; }

    /// <summary>
    ///   商品名称
    /// </summary>
    [JsonProperty("name", NullValueHandling = NullValueHandling.Ignore)]
    public string? Name { get; set; }

    /// <summary>
    ///   价格
    /// </summary>
    [JsonProperty("price", NullValueHandling = NullValueHandling.Ignore)]
    public double Price { get; set; }

    /// <summary>
    ///   商品规格
    /// </summary>
    [JsonProperty("spec", NullValueHandling = NullValueHandling.Ignore)]
    public string? Spec { get; set; }

    /// <summary>
    ///   start ID
    /// </summary>
    [JsonProperty("startId", NullValueHandling = NullValueHandling.Ignore)]
    public long? StartId { get; set; }

    /// <summary>
    ///   单位 ID
    /// </summary>
    [JsonProperty("unitId", NullValueHandling = NullValueHandling.Ignore)]
    public long? UnitId { get; set; }

    /// <summary>
    ///   单位名称
    /// </summary>
    [JsonProperty("unitName", NullValueHandling = NullValueHandling.Ignore)]
    public string? UnitName { get; set; }

    /// <summary>
    ///   类目
    /// </summary>
    [JsonProperty("category", NullValueHandling = NullValueHandling.Ignore)]
    public string? Category { get; set; }
}
