namespace Cashier.Model.Enums;

/// <summary>
/// 副屏类型
/// </summary>
public enum SecondaryScreenType
{
	/// <summary>
	/// 不显示
	/// </summary>
	None,

	/// <summary>
	/// 会员注册
	/// </summary>
	MemberReg,

	/// <summary>
	///  收银交易中加载中ss
	/// </summary>
	Loading,

	/// <summary>
	/// 扫码会员充值
	/// </summary>
	MemberScanRecharge,

	/// <summary>
	/// 会员信息
	/// </summary>
	MemberInfo,

	/// <summary>
	/// 扫码付
	/// </summary>
	ScanCode,

	/// <summary>
	/// 现金
	/// </summary>
	Cash,

	/// <summary>
	/// 离线码
	/// </summary>
	QrCode,

	/// <summary>
	/// 碰一碰
	/// </summary>
	TapToPay,

	/// <summary>
	/// 团购
	/// </summary>
	GroupBuy,

	/// <summary>
	/// 组合付
	/// </summary>
	MergePay,

	/// <summary>
	/// 碰一碰时候的组合付
	/// </summary>
	MergeN7Pay,

    /// <summary>
    /// 支付完成结果
    /// </summary>
    PayResult,

    /// <summary>
    /// 优惠券核销成功
    /// </summary>
    CouponUseSuccuse,
    Ad,
    Coupon,
    InputMemberPhone,
    IsNoSaleOrder,
    OnlinePayResult,
    OtherWayPayResult,
    PayChoose,
    PayFinish,
    WeightNotReady,
    WeightSetMenu,
    WelcomeMember
}
