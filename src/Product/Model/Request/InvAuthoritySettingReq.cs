using Newtonsoft.Json;

namespace Product.Model.Request;

/// <summary>
///     单商品库存权限设置请求
/// </summary>
public class InvAuthoritySettingReq
{
    [JsonProperty("productSpecId")]
    public long ProductSpecId { get; set; }

    /// <summary>
    ///     库存预警 1开启 2关闭
    /// </summary>
    [JsonProperty("inventoryWarning")]
    public string InventoryWarning { get; set; }

    /// <summary>
    ///     自定义安全库存
    /// </summary>
    [JsonProperty("customSafetyQuantity")]
    public string CustomSafetyQuantity { get; set; }

    /// <summary>
    ///     保质期预警
    /// </summary>
    [JsonProperty("shelfLifeWarning")]
    public string ShelfLifeWarning { get; set; }

    /// <summary>
    ///     自定义保质期
    /// </summary>
    [JsonProperty("customShelfLife")]
    public string CustomShelfLife { get; set; }

    /// <summary>
    ///     临期天数
    /// </summary>
    [JsonProperty("expireDays")]
    public string ExpireDays { get; set; }

    /// <summary>
    ///     保质期单位
    /// </summary>
    [JsonProperty("expireType")]
    public string ExpireType { get; set; }

    /// <summary>
    ///     生产日期
    /// </summary>
    [JsonProperty("productionDate")]
    public string ProductionDate { get; set; }
}
