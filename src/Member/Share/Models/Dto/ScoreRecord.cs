using Newtonsoft.Json;

namespace Member.Share.Models.Dto;

/// <summary>
/// Each entry is one points change as the back end reports it. Times and the expiry date stay as
/// raw strings and are never parsed here. Both ChangeType and Type are numeric codes, and Type
/// follows the 1–11 list above it. The null! initializers assign null, so any text field missing
/// from the JSON reads as null.
/// </summary>
public class ScoreRecord
{
    /// <summary> 
    /// 变更的积分数 
    /// </summary>
    [JsonProperty("change_score")]
    public int ChangeScore { get; set; }
    
    /// <summary> 
    /// 变更时间 
    /// </summary>
    [JsonProperty("change_time")]
    public string ChangeTime { get; set; } = null!;
    
    /// <summary> 
    /// 积分变更类型 
    /// </summary>
    [JsonProperty("change_type")]
    public int ChangeType { get; set; }
    
    /// <summary> 
    /// 积分到期时间 
    /// </summary>
    [JsonProperty("expire_date")]
    public string ExpireDate { get; set; } = null!;
    
    /// <summary> 
    /// 流水号 
    /// </summary>
    [JsonProperty("flow_id")]
    public string FlowId { get; set; } = null!;
    
    /// <summary> 
    /// 会员卡号 
    /// </summary>
    [JsonProperty("member_card_no")]
    public string MemberCardNo { get; set; } = null!;
    
    /// <summary> 
    /// 会员渠道:1-支付宝,2-微信,3-线下,5-云POS,6-支付宝生活号,8-快手 
    /// </summary>
    [JsonProperty("member_channel")]
    public int MemberChannel { get; set; }
    
    /// <summary> 
    /// 会员编号 
    /// </summary>
    [JsonProperty("member_no")]
    public string MemberNo { get; set; } = null!;
    
    /// <summary> 
    /// 会员昵称 
    /// </summary>
    [JsonProperty("nick_name")]
    public string NickName { get; set; } = null!;
    
    /// <summary> 
    /// 操作员ID 
    /// </summary>
    [JsonProperty("operator_id")]
    public int OperatorId { get; set; }
    
    /// <summary> 
    /// 操作员名称 
    /// </summary>
    [JsonProperty("operator_name")]
    public string OperatorName { get; set; } = null!;

    /// <summary> 
    /// 交易外部订单号 
    /// </summary>
    [JsonProperty("out_trade_no")]
    public string OutTradeNo { get; set; } = null!;
    
    /// <summary> 
    /// 会员手机号 
    /// </summary>
    [JsonProperty("phone")]
    public string Phone { get; set; } = null!;

    /// <summary> 
    /// 备注
    /// </summary>
    [JsonProperty("remark")]
    public string Remark { get; set; } = null!;
    
    /// <summary> 
    /// 门店 
    /// </summary>
    [JsonProperty("storename")]
    public string StoreName { get; set; } = null!;
    
    /// <summary> 
    /// 变更类型:1:赠送积分,2:消费积分,3:余额充值赠送积分,4:会员卡权益积分,5:系统清零积分,6:活动赠送积分,7:调整赠送积分,8:调整消费积分,9:系统过期积分,10:退款-退回积分,11:退款-回退赠送积分 
    /// </summary>
    [JsonProperty("type")]
    public int Type { get; set; }
}
