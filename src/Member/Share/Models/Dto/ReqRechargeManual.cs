using Newtonsoft.Json;
using System.ComponentModel;

namespace Member.Share.Models.Dto;

/// <summary>
/// The DefaultValue on Amount has no effect on output because no DefaultValueHandling is set. A
/// null Amount is simply left out. Score, Version and SendSmsFlag are ints and are always sent. An
/// unset Version goes out as 0, which is neither 1 nor 2.
/// </summary>
public class ReqRechargeManual
{
    /// <summary>
    /// 金额，单位为 元
    /// </summary>
    [JsonProperty("amount", NullValueHandling = NullValueHandling.Ignore)]
    [DefaultValue("")]
    public string Amount { get; set; }
    
    /// <summary>
    /// 会员编号
    /// </summary>
    [JsonProperty("memberNo")]
    public string MemberNo { get; set; } = null!;
    
    /// <summary>
    /// 密钥
    /// </summary>
    [JsonProperty("password")]
    public string Password { get; set; } = null!;

    /// <summary>
    /// 积分
    /// </summary>
    [JsonProperty("score", NullValueHandling = NullValueHandling.Ignore)]
    public int Score { get; set; }
    
    /// <summary>
    /// 赠送余额
    /// </summary>
    [JsonProperty("giveBalance", NullValueHandling = NullValueHandling.Ignore)]
    public string GiveBalance { get; set; }
    
    /// <summary>
    /// 实付金额
    /// </summary>
    [JsonProperty("payBalance", NullValueHandling = NullValueHandling.Ignore)]
    public string PayBalance { get; set; }
    
    /// <summary>
    /// 版本号 1-新版手动充值使用新规则优惠赠送 2-旧版手动充值使用旧规则优惠赠送
    /// </summary>
    [JsonProperty("version", NullValueHandling = NullValueHandling.Ignore)]
    public int Version { get; set; }
    
    /// <summary>
    /// 0:不发送开卡短信 1：发送开卡短信
    /// </summary>
    [JsonProperty("sendSmsFlag", NullValueHandling = NullValueHandling.Ignore)]
    public int SendSmsFlag { get; set; }
}
