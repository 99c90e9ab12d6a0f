using Newtonsoft.Json;

namespace Member.Share.Models.Dto;

/// <summary>
/// 实体卡号发卡
/// </summary>
public class ReqPhysicalCardIssue
{
    /// <summary>
    /// 实体卡卡号
    /// </summary>
    [JsonProperty("cardNo")]
    public string CardNo { get; set; } = null!;

    /// <summary>
    /// 会员编号
    /// </summary>
    [JsonProperty("memberNo")]
    public string MemberNo { get; set; } = null!;
}
