using Cashier.Model.Enums;

namespace Cashier.Model.SaleOrder.PlaceOrder;

/// <summary>
/// Discount-stacking rules and the rounding mode used when an order is placed. Every flag defaults
/// to false, so stacking is off unless set.
/// </summary>
public class PlaceOrderConfig
{
    /// <summary>
    /// 单品促销后是否允许再次单品优惠
    /// </summary>
    public bool AllowItemDiscountAfterPromotion { get; set; }

    /// <summary>
    /// 整单促销后是否允许再次整单优惠
    /// </summary>
    public bool AllowWholeDiscountAfterPromotion { get; set; }

    /// <summary>
    /// 优惠后是否允许再次会员优惠
    /// </summary>
    public bool AllowDiscountAfterVipPreferential { get; set; }

    /// <summary>
    /// 四舍五入方式
    /// </summary>
    public AmountFractionTrimMode FractionTrimMode { get; set; }
}
