namespace Cashier.Main.Business;

/// <summary>
/// 优惠明细的优惠方式（SymeDorOrderDiscountDto.DiscountMode：1 按金额 2 按折扣 3 备用 4 赠送 5 跟随支付）
/// </summary>
public enum ActivityDiscountMode
{
    /// <summary>卡券，按金额优惠</summary>
    卡券 = 1,
}
