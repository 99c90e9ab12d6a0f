/*
 * Pages stock receipts filtered by time range, direction, business type and receipt number.
 * InvType is a plain int where 1 is out and 2 is in, so its default 0 matches neither.
 * BusinessType is text, unlike the int? business type in InvOperateDictReq.
 */
using Newtonsoft.Json;

namespace Product.Model.Request;

/// <summary>
///     入库单列表请求
/// </summary>
public class ReceiptListReq
{
    [JsonProperty("pageNum")]
    public int PageNum { get; set; }

    [JsonProperty("pageSize")]
    public int PageSize { get; set; }

    [JsonProperty("startTime")]
    public string StartTime { get; set; }

    [JsonProperty("endTime")]
    public string EndTime { get; set; }

    /// <summary>
    ///     1出库 2入库
    /// </summary>
    [JsonProperty("invType")]
    public int InvType { get; set; }

    [JsonProperty("businessType")]
    public string BusinessType { get; set; }

    [JsonProperty("receiptNo")]
    public string ReceiptNo { get; set; }

    [JsonProperty("lastId")]
    public string LastId { get; set; }
}
