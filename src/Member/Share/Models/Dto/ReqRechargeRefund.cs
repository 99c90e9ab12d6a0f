/*
 * Request body for refunding a member recharge, splitting the refund into paid balance, given
 * balance and score, all sent as ints.
 */
using Newtonsoft.Json;
using System.Collections.Generic;

namespace Member.Share.Models.Dto;

/// <summary>
/// The list starts as null!, so it stays null unless set; with no NullValueHandling here,
/// Newtonsoft writes a null list as JSON null.
/// </summary>
public class ReqRechargeRefund
{
    /// <summary>
    /// 会员编号
    /// </summary>
    [JsonProperty("memberNo")]
    public string MemberNo { get; set; } = null!;

    /// <summary>
    /// 如指定退款则为必填参数
    /// </summary>
    [JsonProperty("memberRefundBalanceQueryList")]
    public List<MemberRefundBalanceQuery> MemberRefundBalanceQueryList { get; set; } = null!;

    /// <summary>
    /// 退款金额
    /// </summary>
    [JsonProperty("refundBalance")]
    public int RefundBalance { get; set; }

    /// <summary>
    /// 退款赠送金额
    /// </summary>
    [JsonProperty("refundGiveBalance")]
    public int RefundGiveBalance { get; set; }

    /// <summary>
    /// 退款积分
    /// </summary>
    [JsonProperty("refundScore")]
    public int RefundScore { get; set; }
}
