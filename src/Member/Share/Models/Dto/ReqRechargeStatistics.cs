/*
 * Request body bounding recharge statistics by a begin and an end time, both plain strings with no
 * format checked here.
 */
using Newtonsoft.Json;

namespace Member.Share.Models.Dto;

public class ReqRechargeStatistics
{
    /// <summary>
    /// 开始结算时间
    /// </summary>
    [JsonProperty("beginTime")]
    public string BeginTime { get; set; } = null!;
    
    /// <summary>
    /// 结束结算时间
    /// </summary>
    [JsonProperty("endTime")]
    public string EndTime { get; set; } = null!;
}
