using Newtonsoft.Json;

namespace Member.Share.Models.Dto;

/// <summary>
/// Sex is a string, "0", "1" or "2", not a number. Birthday, NickName and Remark are left out when
/// null. PhysicalCardNo is written as null when unset. SendSmsFlag is always sent, and its default
/// of 0 means no opening SMS.
/// </summary>
public class ReqMemberCreate
{
    /// <summary>
    /// 会员生日。格式 %Y-%m-%d
    /// </summary>
    [JsonProperty("birthday", NullValueHandling = NullValueHandling.Ignore)]
    public string Birthday { get; set; }

    /// <summary>
    /// 注册门店
    /// </summary>
    [JsonProperty("custom_no")]
    public string CustomNo { get; set; } = null!;

    /// <summary>
    /// 会员等级
    /// </summary>
    [JsonProperty("level")]
    public string Level { get; set; } = null!;

    /// <summary>
    /// 会员昵称
    /// </summary>
    [JsonProperty("nick_name", NullValueHandling = NullValueHandling.Ignore)]
    public string NickName { get; set; }
    
    /// <summary>
    /// 开卡渠道单号
    /// </summary>
    [JsonProperty("out_member_no")]
    public string OutMemberNo { get; set; } = null!;

    /// <summary>
    /// 手机号
    /// </summary>
    [JsonProperty("phone")]
    public string Phone { get; set; } = null!;
    
    /// <summary>
    /// 实体卡卡号
    /// </summary>
    [JsonProperty("physicalCardNo")]
    public string PhysicalCardNo { get; set; }

    /// <summary>
    /// 备注
    /// </summary>
    [JsonProperty("remark", NullValueHandling = NullValueHandling.Ignore)]
    public string Remark { get; set; }

    /// <summary>
    /// 性别:0-未知 1-男 2-女
    /// </summary>
    [JsonProperty("sex")]
    public string Sex { get; set; } = null!;

    /// <summary>
    /// 扩展用途,传入账户体系互通会员ID
    /// </summary>
    [JsonProperty("user_info")]
    public string UserInfo { get; set; } = null!;
    
    /// <summary>
    /// 0:不发送开卡短信 1：发送开卡短信
    /// </summary>
    [JsonProperty("sendSmsFlag")]
    public int SendSmsFlag { get; set; }
}
