namespace Cashier.Model.Enums;

/// <summary>
/// 券模式
/// </summary>
public enum CouponMode
{
	/// <summary>
	/// 现金券
	/// </summary>
	Cash,

	/// <summary>
	/// 折扣券
	/// </summary>
	Discount,

	/// <summary>
	/// 商品券
	/// </summary>
	Product
}
