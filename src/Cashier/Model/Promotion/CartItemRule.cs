using System.Collections.Generic;

namespace Cashier.Model.Promotion;

/// <summary>
/// 促销计算结果中赠品行的规则
/// </summary>
public class CartItemRule
{
    /// <summary>
    /// 关联的活动ID
    /// </summary>
    public string RelationId { get; set; } = "";

    /// <summary>
    /// 规则明细，IsGift 的明细为赠品
    /// </summary>
    public List<RuleDetail> RuleDetails { get; set; } = new List<RuleDetail>();
}
