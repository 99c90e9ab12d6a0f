using Newtonsoft.Json;

namespace Member.Share.Models.Dto;

/// <summary>
/// 终端-手机登录 查询会员信息
/// </summary>
public class ReqTerminalQueryMember
{
    /// <summary> 
    /// 用户账号 手机号或卡号 
    /// </summary>
    [JsonProperty("user_id")]
    public string UserId { get; set; } = null!;
    
    /// <summary>
    /// 账号类型 手机号：phone 实体卡：cardnum 电子码：memberwechat
    /// </summary>
    [JsonProperty("user_id_type")]
    public string UserIdType { get; set; } = null!;
}
