using Newtonsoft.Json;
using System.Collections.Generic;

namespace Member.Share.Models.Dto;

/// <summary>
/// ChangeType and Type are strings in this request, while ScoreRecord returns the same codes as
/// ints. Both are dropped when null. MemberIds, both times and ChangeTimeSortType are always sent,
/// as null when unset. Page numbers start at 1.
/// </summary>
public class ReqScoreList
{
    /// <summary>
    /// 开始结算时间
    /// </summary>
    [JsonProperty("begin_settle_time")]
    public string BeginSettleTime { get; set; } = null!;

    /// <summary>
    /// 变更时间排序方式
    /// </summary>
    [JsonProperty("changeTimeSortType")]
    public string ChangeTimeSortType { get; set; } = null!;

    /// <summary>
    /// 变更类型 
    /// </summary>
    [JsonProperty("change_type", NullValueHandling = NullValueHandling.Ignore)]
    public string ChangeType { get; set; }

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
    /// 积分来源 
    /// </summary>
    [JsonProperty("type", NullValueHandling = NullValueHandling.Ignore)]
    public string Type { get; set; }
}
