using Cashier.Common.Enums;

namespace Cashier.Model.Enums;

/// <summary>
/// EnumMeta Order equals each implicit value, 0 for Sale through 6 for Coupon. Keep both in step
/// when adding members.
/// </summary>
public enum MallOrderType
{
    /// <summary>
    /// 销售
    /// </summary>
    [EnumMeta(Name = "销售", Order = 0)]
    Sale,

    /// <summary>
    /// 秒杀
    /// </summary>
    [EnumMeta(Name = "秒杀", Order = 1)]
    Seckill,

    /// <summary>
    /// 拼团
    /// </summary>
    [EnumMeta(Name = "拼团", Order = 2)]
    PinTuan,

    /// <summary>
    /// 预售
    /// </summary>
    [EnumMeta(Name = "预售", Order = 3)]
    Presale,

    /// <summary>
    /// 会员兑换礼品（积分兑换礼品）
    /// </summary>
    [EnumMeta(Name = "兑换礼品订单", Order = 4)]
    ExchangePoint,

    /// <summary>
    /// 会员卡充值
    /// </summary>
    [EnumMeta(Name = "会员卡充值", Order = 5)]
    MemberCard,

    /// <summary>
    /// 优惠券
    /// 小程序销售的优惠券订单
    /// </summary>
    [EnumMeta(Name = "优惠券订单", Order = 6)]
    Coupon
}
