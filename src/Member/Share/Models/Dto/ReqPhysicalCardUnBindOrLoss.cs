using Newtonsoft.Json;

namespace Member.Share.Models.Dto;

/// <summary>
/// All three fields are always sent. Any left unset go out as null.
/// </summary>
public class ReqPhysicalCardUnBindOrLoss
{
    /// <summary> 
    /// 会员编号
    /// </summary>
    [JsonProperty("memberNo")]
    public string MemberNo { get; set; } = null!;
    
    /// <summary> 
    /// 传入卡号
    /// </summary>
    [JsonProperty("cardNo")]
    public string CardNo { get; set; } = null!;
    
    /// <summary> 
    /// 操作类型 解绑或挂失
    /// </summary>
    [JsonProperty("actionType")]
    public string ActionType { get; set; } = null!;
}
