namespace Cashier.Main.Business;

/// <summary>
/// 购物车明细的称重方式取值（ShoppingCartItem.WeightWay 为 int，同 ProductWeightWay：0普通，1计重，2计数）
/// </summary>
public static class EnumWeightWay
{
    /// <summary>
    /// 过机商品：扫码直接销售的普通商品，不经称重
    /// </summary>
    public const int ThroughMachine = 0;
}
