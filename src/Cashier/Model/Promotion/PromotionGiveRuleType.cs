namespace Cashier.Model.Promotion
{
    /// <summary>
    /// 赠送规则类型（JSON ruleType）
    /// </summary>
    public enum PromotionGiveRuleType
    {
        /// <summary>
        /// 按金额
        /// </summary>
        Amount = 1,
        /// <summary>
        /// 按数量
        /// </summary>
        Quantity = 2
    }
}
