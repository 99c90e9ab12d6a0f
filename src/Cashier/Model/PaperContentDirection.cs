/*
 * Page content orientation, each with an EnumMeta Name and Order: Portrait 0 and Landscape 1.
 */
using Cashier.Common.Enums;

namespace Cashier.Model;

public enum PaperContentDirection
{
	[EnumMeta(Name = "竖向", Order = 0)]
	Portrait,

	[EnumMeta(Name = "横向", Order = 1)]
	Landscape,
}
