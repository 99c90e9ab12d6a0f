/*
 * Holds a two-valued flag whose numbers are set explicitly, so reordering members keeps them.
 */
namespace Cashier.Main.Business;

/// <summary>
/// 优惠明细是否在支付环节分摊（SymeDorOrderDiscountDto.PayDisc）
/// </summary>
public enum PayDiscountType
{
    /// <summary>
    /// Value 0, written as the number itself.
    /// </summary>
    不分摊 = 0,
    /// <summary>
    /// Value 1.
    /// </summary>
    分摊 = 1,
}
