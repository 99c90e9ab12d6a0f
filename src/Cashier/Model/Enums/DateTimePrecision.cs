namespace Cashier.Model.Enums;

/// <summary>
/// 日期精度
/// </summary>
public enum DateTimePrecision
{
	/// <summary>
	/// 到达天
	/// </summary>
	Day,

	/// <summary>
	/// 到达秒
	/// </summary>
	Second
}
