namespace Cashier.Main.Business;

/// <summary>
/// 促销优惠标记（SymeDorOrderDiscountDto.POrderDiscSign）
/// </summary>
public static class ProIndexConst
{
    /// <summary>
    /// 赠送商品，同营销活动详细类型 1006
    /// </summary>
    public const int GiveProIndex = 1006;
}
