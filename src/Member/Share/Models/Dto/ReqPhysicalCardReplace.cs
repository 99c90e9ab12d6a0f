using Newtonsoft.Json;

namespace Member.Share.Models.Dto;

/// <summary>
/// 实体卡号换绑
/// </summary>
public class ReqPhysicalCardReplace
{
    /// <summary>
    /// 会员编号
    /// </summary>
    [JsonProperty("memberNo")]
    public string MemberNo { get; set; } = null!;

    /// <summary>
    /// 新实体卡卡号
    /// </summary>
    [JsonProperty("newCardNo")]
    public string NewCardNo { get; set; } = null!;

    /// <summary>
    /// 原实体卡卡号
    /// </summary>
    [JsonProperty("oldCardNo")]
    public string OldCardNo { get; set; } = null!;

    /// <summary>
    /// 是否挂失，（挂失true，解绑false）
    /// </summary>
    [JsonProperty("loss")] 
    public string Loss { get; set; } = null!;
}
