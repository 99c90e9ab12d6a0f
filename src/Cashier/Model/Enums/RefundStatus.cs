namespace Cashier.Model.Enums;

/// <summary>
/// 退货状态
/// </summary>
public enum RefundStatus
{
	/// <summary>
	/// 不能退
	/// </summary>
	NotRefund = -1,

	/// <summary>
	/// 可退
	/// </summary>
	PartialRefund = 0,

	/// <summary>
	/// 已经退完了
	/// </summary>
	FullRefund = 1,
}
