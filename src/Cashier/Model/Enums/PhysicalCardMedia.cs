namespace Cashier.Model.Enums;

/// <summary>
/// 实体卡卡片媒介
/// </summary>
public enum PhysicalCardMedia
{
	/// <summary>
	/// Electronic is 0. By position, Magnetic is 2 and Barcode is 3.
	/// </summary>
	Electronic,
	IC,

	/// <summary>
	/// 磁条卡
	/// </summary>
	Magnetic,
	Barcode
}
