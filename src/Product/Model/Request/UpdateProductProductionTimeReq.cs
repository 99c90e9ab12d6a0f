/*
 * Updates one batch's shelf-life settings and production time, found by BatchNo. All values are
 * strings; ExpireType uses the codes listed on InvBatchAuthorityResp, and the production time
 * needs the full yyyy-MM-dd HH:mm:ss form, so a bare date must have a time part added.
 */
using Newtonsoft.Json;

namespace Product.Model.Request;

/// <summary>
///     批次信息更新请求（保质期、生产日期）
/// </summary>
public class UpdateProductProductionTimeReq
{
    [JsonProperty("batchNo")]
    public string BatchNo { get; set; }

    [JsonProperty("customShelfLife")]
    public string CustomShelfLife { get; set; }

    [JsonProperty("expireDays")]
    public string ExpireDays { get; set; }

    [JsonProperty("expireType")]
    public string ExpireType { get; set; }

    [JsonProperty("shelfLifeWarning")]
    public string ShelfLifeWarning { get; set; }

    /// <summary>
    ///     生产日期 yyyy-MM-dd HH:mm:ss
    /// </summary>
    [JsonProperty("productProductionTime")]
    public string ProductProductionTime { get; set; }
}
