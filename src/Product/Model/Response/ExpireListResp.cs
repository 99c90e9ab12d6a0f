using Newtonsoft.Json;

namespace Product.Model.Response;

/// <summary>
///     即将过期列表Resp
/// </summary>
public class ExpireListResp
{
    /// <summary>
    ///     批次号
    /// </summary>
    [JsonProperty("batchNo", NullValueHandling = NullValueHandling.Ignore)]
    public string? BatchNo { get; set; }

    /// <summary>
    ///     封面图片
    /// </summary>
    [JsonProperty("coverImageAddress", NullValueHandling = NullValueHandling.Ignore)]
    public string? CoverImageAddress { get; set; }

    /// <summary>
    ///     数据状态
    /// </summary>
    [JsonProperty("dataStatus", NullValueHandling = NullValueHandling.Ignore)]
    public string? DataStatus { get; set; }

    /// <summary>
    ///     即将过期(保质期)天数
    /// </summary>
    [JsonProperty("expireDays", NullValueHandling = NullValueHandling.Ignore)]
    public string? ExpireDays { get; set; }

    /// <summary>
    ///     商品记录id
    /// </summary>
    [JsonProperty("id", NullValueHandling = NullValueHandling.Ignore)]
    public long Id { get; set; }

    /// <summary>
    ///     商品条码
    /// </summary>
    [JsonProperty("productBarCode", NullValueHandling = NullValueHandling.Ignore)]
    public string? ProductBarCode { get; set; }

    /// <summary>
    ///     商品保质期
    /// </summary>
    [JsonProperty("productExpireDays", NullValueHandling = NullValueHandling.Ignore)]
    public string? ProductExpireDays { get; set; }

    /// <summary>
    ///     商品名称
    /// </summary>
    [JsonProperty("productName", NullValueHandling = NullValueHandling.Ignore)]
    public string? ProductName { get; set; }

    /// <summary>
    ///     生产日期
    /// </summary>
    [JsonProperty("productProductionTime", NullValueHandling = NullValueHandling.Ignore)]
    public string? ProductProductionTime { get; set; }

    /// <summary>
    ///     商品类型
    /// </summary>
    [JsonProperty("ptype", NullValueHandling = NullValueHandling.Ignore)]
    public string? Ptype { get; set; }

    /// <summary>
    ///     保质期截止数量剩余库存
    /// </summary>
    [JsonProperty("residualNum", NullValueHandling = NullValueHandling.Ignore)]
    public decimal ResidualNum { get; set; }

    /// <summary>
    ///     单位
    /// </summary>
    [JsonProperty("unitName", NullValueHandling = NullValueHandling.Ignore)]
    public string? UnitName { get; set; }

    /// <summary>
    ///     售价方式
    /// </summary>
    [JsonProperty("weightWay", NullValueHandling = NullValueHandling.Ignore)]
    public string? WeightWay { get; set; }
}
