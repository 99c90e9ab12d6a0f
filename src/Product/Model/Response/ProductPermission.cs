using Newtonsoft.Json;

namespace Product.Model.Response;

/// <summary>
///   商品权限
/// </summary>
public class ProductPermission
{
    /// <summary>
    ///   添加商品开关
    /// </summary>
    [JsonProperty("addProductSwitch", NullValueHandling = NullValueHandling.Ignore)]
    public string? AddProductSwitch { get; set; }

    /// <summary>
    ///   修改售价开关
    /// </summary>
    [JsonProperty("modifyPriceSwitch", NullValueHandling = NullValueHandling.Ignore)]
    public string? ModifyPriceSwitch { get; set; }

    /// <summary>
    ///   修改商品开关
    /// </summary>
    [JsonProperty("modifyProductSwitch", NullValueHandling = NullValueHandling.Ignore)]
    public string? ModifyProductSwitch { get; set; }
}
