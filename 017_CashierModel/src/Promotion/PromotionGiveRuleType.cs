namespace Cashier.Model.Promotion
{
    /// <summary>
    /// 赠送规则类型：按金额或按数量
    /// </summary>
    public enum PromotionGiveRuleType
    {
        Amount,

        Quantity
    }
}
