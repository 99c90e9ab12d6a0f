using Newtonsoft.Json;

namespace Member.Share.Models.Dto;

/// <summary>
/// 根据手机号或者卡号查询会员
/// </summary>
public class ReqPosQueryMember
{
    /// <summary>
    /// 查询内容：查询会员信息内容可以是卡号或者手机号
    /// </summary>
    [JsonProperty("keyword")]
    public string KeyWord { get; set; } = null!;
}
