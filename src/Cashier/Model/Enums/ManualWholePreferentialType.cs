namespace Cashier.Model.Enums;

/// <summary>
/// 手动整单优惠类型
/// </summary>
public enum ManualWholePreferentialType
{
	/// <summary>
	/// None 是特殊的，代表不可撤销的，不是实际优惠，本来就在 MemberInfo.MemberPrice 里
	/// </summary>
	None = -1,

	/// <summary>
	/// ByPrice is 0. Numbers differ from PreferentialType, e.g. RoundJiao is 3 here but 34 there.
	/// </summary>
	ByPrice,

	ByDiscount,

	ByReduce,

	RoundJiao,

	RoundFen,

	Coupon,

	Point,
}
