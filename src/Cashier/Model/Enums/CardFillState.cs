namespace Cashier.Model.Enums;

/// <summary>
/// 空白卡填写状态
/// </summary>
public enum CardFillState
{
	/// <summary>
	/// 空白卡
	/// </summary>
	Empty,

	/// <summary>
	/// 已写卡
	/// </summary>
	Written,

	/// <summary>
	/// 非写卡
	/// </summary>
	Unrecognized
}
