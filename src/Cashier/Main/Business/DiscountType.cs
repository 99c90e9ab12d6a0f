namespace Cashier.Main.Business;

/// <summary>
/// 优惠明细的优惠级别（DiscType 0 商品级，1 全单级）
/// </summary>
public enum DiscountType
{
    /// <summary>商品级优惠</summary>
    指定商品位置优惠 = 0,
    /// <summary>全单级优惠</summary>
    整单优惠 = 1,
    /// <summary>改价</summary>
    Price = 2,
}
