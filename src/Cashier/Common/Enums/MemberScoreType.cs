using System.ComponentModel;
using WPFLocalizeExtension.Engine;

namespace Cashier.Common.Enums;

/// <summary>
/// Values are explicit and contiguous from None = 0 to ManualOffset = 13, so a stored number keeps
/// its meaning even if members are reordered. A new kind would take 14. The Description text is
/// each kind's display label, and None is what an unset field reads as.
/// </summary>
public enum MemberScoreType
{
    /// <summary>
    /// 无积分
    /// </summary>
    [Description("无积分")]
    None = 0,

    /// <summary>
    /// 余额支付消费赠送积分
    /// </summary>
    [Description("余额支付消费赠送积分")]
    BalancePayPoints = 1,

    /// <summary>
    /// 储值赠送积分
    /// </summary>
    [Description("储值赠送积分")]
    RechargeGivePoint = 2,

    //可使用积分相关
    /// <summary>
    /// 余额支付抵扣扣除
    /// </summary>
    [Description("余额支付抵扣扣除")]
    BalancePayDeduct = 3,

    /// <summary>
    ///  整单/单品积分换券扣除
    /// </summary>
    [Description("积分换券")]
    PointChangeCoupon = 4,

    /// <summary>
    /// 积分过期扣除
    /// </summary>
    [Description("积分过期扣除")]
    PointExpired = 5,

    /// <summary>
    /// 退款扣除
    /// </summary>
    [Description("退款扣除")]
    RefundDeduct = 6,

    /// <summary>
    /// 会员营销活动赠送
    /// </summary>
    [Description("会员营销活动赠送")]
    MemberMarketGive = 7,

    /// <summary>
    /// 会员等级变动赠送
    /// </summary>
    [Description("会员等级变动赠送")]
    MemberChangeLevelGive = 8,

    /// <summary>
    /// 券过期未使用退款归还
    /// </summary>
    [Description("券过期未使用退款归还")]
    CouponExpiredRefund = 9,

    /// <summary>
    /// 普通支付赠送
    /// </summary>
    [Description("普通支付赠送")]
    PayAddPoint = 10,

    /// <summary>
    /// 普通支付扣除
    /// </summary>
    [Description("普通支付扣除")]
    PayDeductPoint = 11, //权益积分仅有扣除

    /// <summary>
    /// 手动充值赠送
    /// </summary>
    [Description("手动充值赠送")]
    ManualRechargeGive = 12,

    /// <summary>
    /// 手动核销
    /// </summary>
    [Description("手动核销")]
    ManualOffset = 13
}
