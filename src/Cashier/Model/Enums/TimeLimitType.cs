namespace Cashier.Model.Enums;

/// <summary>
/// 时间限制类型
/// </summary>
public enum TimeLimitType
{
	/// <summary>
	/// Forever is 0, so an unset limit reads as unlimited.
	/// </summary>
	Forever,

	Limited
}
