using Newtonsoft.Json;

namespace Member.Share.Models.Dto;

/// <summary>
/// TotalFee is a string amount. SendSmsFlag is an int, so its ignore setting never applies. It is
/// always sent, and when unset it is 0, which means no SMS.
/// </summary>
public class ReqRechargeCashPay
{
    /// <summary>
    /// 会员编号
    /// </summary>
    [JsonProperty("memberNo")]
    public string MemberNo { get; set; } = null!;
    
    /// <summary> 
    /// 切换签名 
    /// </summary>
    [JsonProperty("pmSign")]
    public string PmSign { get; set; } = null!;

    /// <summary>
    /// 切换签名名称
    /// </summary>
    [JsonProperty("pmSignName")]
    public string PmSignName { get; set; } = null!;
    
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
    /// 0:不发送开卡短信 1：发送开卡短信
    /// </summary>
    [JsonProperty("sendSmsFlag", NullValueHandling = NullValueHandling.Ignore)]
    public int SendSmsFlag { get; set; }
}
