/*
 * Request body asking which refund channels and accounts apply to a member for a given refund;
 * both amount and score are sent as strings.
 */
using Newtonsoft.Json;

namespace Member.Share.Models.Dto;

public class ReqQueryRefundChannelInfo
{
    /// <summary>
    /// 会员编号
    /// </summary>
    [JsonProperty("memberNo")]
    public string MemberNo { get; set; } = null!;
    
    /// <summary>
    /// 退款金额
    /// </summary>
    [JsonProperty("refundAmount")]
    public string RefundAmount { get; set; } = null!;
    
    /// <summary>
    /// 退款积分
    /// </summary>
    [JsonProperty("refundScore")]
    public string RefundScore { get; set; } = null!;
}
