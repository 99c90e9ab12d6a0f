/*
 * Holds the recharge rule response: two int switch flags plus a list of rule items, each pairing a
 * threshold amount with a gift amount and gift score. Items derive from Prism BindableBase so a
 * view can bind to IsChecked and be told when it changes.
 */
using Newtonsoft.Json;
using Prism.Mvvm;
using System.Collections.Generic;

namespace Member.Share.Models.Dto;

public class RechargeRuleResp
{
    /// <summary>
    /// 手动充值开关
    /// </summary>
    [JsonProperty("manualSwitch")]
    public int ManualSwitch { get; set; }

    /// <summary>
    /// 充值开关
    /// </summary>
    [JsonProperty("rechargeSwitch")]
    public int RechargeSwitch { get; set; }

    /// <summary>
    /// This property has no initializer, so it stays null when the JSON carries no "ruleList".
    /// </summary>
    [JsonProperty("ruleList")]
    public List<RechargeRuleItem> RuleList { get; set; }
}

public class RechargeRuleItem : BindableBase
{
    bool _isChecked;
    
    /// <summary>
    /// 赠送金额
    /// </summary>
    [JsonProperty("giveAmt")]
    public decimal GiveAmt { get; set; }

    /// <summary>
    /// 赠送积分
    /// </summary>
    [JsonProperty("giveScore")]
    public int GiveScore { get; set; }

    /// <summary>
    /// 金额满A
    /// </summary>
    [JsonProperty("thresholdAmt")]
    public decimal ThresholdAmt { get; set; }
    
    /// <summary>
    /// SetProperty raises PropertyChanged only when the value differs; with no JsonProperty,
    /// Newtonsoft still serializes this property under its own name.
    /// </summary>
    public bool IsChecked { get => _isChecked; set => SetProperty(ref _isChecked, value); }
}
