/*
 * Names the promotion kinds a price can come from, each but the last with a Description label; the
 * explicit numbers leave gaps unused.
 */
using System.ComponentModel;

namespace Cashier.Common.Enums;

public enum PromotionActivityType
{
    /// <summary>
    /// Values are sparse and explicit: 0, 10, then 21 to 26.
    /// </summary>
    [Description("非促销活动")]
    None = 0,
    [Description("会员优惠")]
    MemberPrice = 10,
    [Description("特价")]
    ActSpecialPrice = 21,
    [Description("减免")]
    ActDeduction = 22,
    [Description("折扣")]
    ActDiscount = 23,
    [Description("一口价")]
    ActFixedPrice = 24,
    [Description("加购价")]
    AddBuyPrice = 25,
    [Description("赠送")]
    ActGive = 26,
    /// <summary>
    /// Fenqi follows ActGive = 26 with no value of its own, so it is 27.
    /// </summary>
    Fenqi,
}
