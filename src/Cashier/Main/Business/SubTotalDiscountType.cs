/*
 * Holds a two-valued flag whose numbers are set explicitly, so reordering members keeps them.
 */
namespace Cashier.Main.Business;

/// <summary>
/// 优惠明细是否计入商品小计优惠（SymeDorOrderDiscountDto.SubtotalDisc）
/// </summary>
public enum SubTotalDiscountType
{
    /// <summary>
    /// Value 0, written as the number itself.
    /// </summary>
    不支持优惠 = 0,
    /// <summary>
    /// Value 1.
    /// </summary>
    支持优惠 = 1,
}
