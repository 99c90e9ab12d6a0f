using Cashier.Common.Enums;

namespace Cashier.Model.Enums;

/// <summary>
/// Ai 供应商
/// </summary>
public enum AiVendor
{
	/// <summary>
	/// EnumMeta Order follows the implicit values 0 and 1.
	/// </summary>
	[EnumMeta(Name = "由由", Order = 0)]
	Yoyo,

	[EnumMeta(Name = "食方", Order = 1)]
	SFAI,
	公有云
}
