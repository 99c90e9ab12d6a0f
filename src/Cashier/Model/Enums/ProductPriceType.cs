namespace Cashier.Model.Enums;

public enum ProductPriceType
{
	/// <summary>
	/// Values are sparse: 4 is unused, and VIP2 to VIP5 are 5 to 8.
	/// </summary>
	None = -1,

	/// <summary>
	/// 会员价
	/// </summary>
	VIP = 2,

	/// <summary>
	/// 零售价
	/// </summary>
	SalePrice = 3,
	VIP2 = 5,
	VIP3 = 6,
	VIP4 = 7,
	VIP5 = 8,
}
