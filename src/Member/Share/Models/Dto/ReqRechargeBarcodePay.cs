using Newtonsoft.Json;

namespace Member.Share.Models.Dto;

/// <summary>
/// 聚合支付充值
/// </summary>
public class ReqRechargeBarcodePay
{
    /// <summary>
    /// 条码值
    /// </summary>
    [JsonProperty("authNo")]
    public string AuthNo { get; set; } = null!;

    /// <summary>
    /// 会员编号
    /// </summary>
    [JsonProperty("memberNo")]
    public string MemberNo { get; set; } = null!;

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
    [JsonProperty("sendSmsFlag")]
    public int SendSmsFlag { get; set; }
}
