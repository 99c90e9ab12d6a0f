using Newtonsoft.Json;

namespace Member.Share.Models.Dto;

/// <summary>
/// 会员统计数据
/// </summary>
public class MemberStatisticalDto
{
    /// <summary> 
    /// 储值余额总和
    /// </summary>
    [JsonProperty("balanceSum")]
    public int BalanceSum { get; set; }
    
    /// <summary> 
    /// 储值余额总数
    /// </summary>
    [JsonProperty("balanceTotal")]
    public decimal BalanceTotal { get; set; }
    
    /// <summary> 
    /// 本月生日会员
    /// </summary>
    [JsonProperty("currentBirthdayNum")]
    public decimal CurrentBirthdayNum { get; set; }
    
    /// <summary> 
    /// 会员总数
    /// </summary>
    [JsonProperty("memberNum")]
    public decimal MemberNum { get; set; }
    
    /// <summary> 
    /// 今日新增会员
    /// </summary>
    [JsonProperty("todayRegisterNum")]
    public decimal TodayRegisterNum { get; set; }
}
