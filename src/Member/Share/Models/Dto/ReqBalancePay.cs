using Newtonsoft.Json;

namespace Member.Share.Models.Dto;

/// <summary>
/// Score is an int and can never be null, so the ignore setting never drops it and 0 is sent when
/// it is unset. OtherOrderNo is written as null when not set.
/// </summary>
public class ReqBalancePay
{
    /// <summary>
    /// 会员编号
    /// </summary>
    [JsonProperty("memberNo")]
    public string MemberNo { get; set; } = null!;

    /// <summary>
    /// 使用积分
    /// </summary>
    [JsonProperty("score", NullValueHandling = NullValueHandling.Ignore)]
    public int Score { get; set; }

    /// <summary>
    /// 终端交易时间
    /// </summary>
    [JsonProperty("terminalTime")]
    public string TerminalTime { get; set; } = null!;

    /// <summary>
    /// 终端交易流水号
    /// </summary>
    [JsonProperty("terminalTrace")]
    public string TerminalTrace { get; set; } = null!;

    /// <summary>
    /// 消费金额
    /// </summary>
    [JsonProperty("totalFee")]
    public string TotalFee { get; set; } = null!;
    
    /// <summary>
    /// 其它应用订单号
    /// </summary>
    [JsonProperty("otherOrderNo")]
    public string OtherOrderNo { get; set; }
}
