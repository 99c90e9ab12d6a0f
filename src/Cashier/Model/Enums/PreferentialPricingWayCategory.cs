namespace Cashier.Model.Enums;

/// <summary>
/// 优惠定价方式类别
/// </summary>
public enum PreferentialPricingWayCategory
{
	/// <summary>
	/// 直接定价
	/// </summary>
	PriceDirect,

	/// <summary>
	/// 打折
	/// </summary>
	Discount,
}
