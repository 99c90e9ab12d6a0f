namespace Cashier.Model.Enums;

/// <summary>
/// 包含类型
/// </summary>
public enum InclusionType
{
	/// <summary>
	/// 亮点
	/// </summary>
	Include,

	/// <summary>
	/// 注意点
	/// </summary>
	Exclude
}
