using Newtonsoft.Json;
using System.Collections.Generic;

namespace Member.Share.Models.Dto;

/// <summary>
/// Page numbers start at 1. The filters marked Ignore are dropped when null. MemberId, MemberIds,
/// both settle times and TransTimeSortType are always sent, as null when unset, and an empty
/// MemberIds list goes out as []. Status takes several codes joined with commas.
/// </summary>
public class ReqRechargeTradeList
{
    /// <summary>
    /// 开始结算时间
    /// </summary>
    [JsonProperty("begin_settle_time")]
    public string BeginSettleTime { get; set; } = null!;
    
    /// <summary>
    /// 选择会员范围
    /// </summary>
    [JsonProperty("choice_membertype", NullValueHandling = NullValueHandling.Ignore)]
    public string ChoiceMembertype { get; set; }

    /// <summary>
    /// 选择值
    /// </summary>
    [JsonProperty("choice_value", NullValueHandling = NullValueHandling.Ignore)]
    public string ChoiceValue { get; set; }

    /// <summary>
    /// 结束结算时间
    /// </summary>
    [JsonProperty("end_settle_time")]
    public string EndSettleTime { get; set; } = null!;

    /// <summary>
    /// 会员编号
    /// </summary>
    [JsonProperty("memberId")]
    public string MemberId { get; set; } = null!;

    /// <summary>
    /// 会员id集合
    /// </summary>
    [JsonProperty("memberIds")]
    public List<int> MemberIds { get; set; } = null!;

    /// <summary>
    /// 页码从1开始
    /// </summary>
    [JsonProperty("page_number")]
    public int PageNumber { get; set; }
    
    /// <summary>
    /// 每页大小
    /// </summary>
    [JsonProperty("page_size")]
    public int PageSize { get; set; }
    
    /// <summary>
    /// 会员手机号/会员姓名/卡号 查询
    /// </summary>
    [JsonProperty("phoneOrNameOrNo", NullValueHandling = NullValueHandling.Ignore)]
    public string PhoneOrNameOrNo { get; set; }

    /// <summary>
    /// 订单状态,逗号分割
    /// </summary>
    [JsonProperty("status", NullValueHandling = NullValueHandling.Ignore)]
    public string Status { get; set; }

    /// <summary>
    /// 交易时间排序方式
    /// </summary>
    [JsonProperty("transTimeSortType")]
    public string TransTimeSortType { get; set; } = null!;
    
    /// <summary>
    /// 交易类型 
    /// </summary>
    [JsonProperty("trans_type", NullValueHandling = NullValueHandling.Ignore)]
    public string TransType { get; set; }
}
