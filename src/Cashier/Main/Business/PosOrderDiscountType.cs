namespace Cashier.Main.Business;

/// <summary>
/// 促销计算结果写入优惠明细的活动类型（SymeDorOrderDiscountDto.DiscountType）
/// </summary>
public enum PosOrderDiscountType
{
    /// <summary>促销活动优惠</summary>
    Discount_activity,
}
