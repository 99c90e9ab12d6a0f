namespace Cashier.Main.Business;

/// <summary>
/// 优惠明细的活动类型（SymeDorOrderDiscountDto.DiscountType），取值同 PromotionActivityType
/// </summary>
public enum ActivityDiscountType
{
    /// <summary>特价，同 PromotionActivityType.ActSpecialPrice</summary>
    特价 = 21,
}
