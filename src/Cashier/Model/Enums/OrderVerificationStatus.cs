/*
 * Order write-off states, each with an EnumMeta Description and an Order equal to its value. None
 * = -1 is described as covering all states.
 */
using Cashier.Common.Enums;
using System.ComponentModel;

namespace Cashier.Model.Enums;

public enum OrderVerificationStatus
{
	[EnumMeta(Description = "全部核销状态", Order = -1)]
	None = -1,

	[EnumMeta(Description = "不需核销", Order = 0)]
	Normal,

	[EnumMeta(Description = "待核销", Order = 1)]
	Pending,

	[EnumMeta(Description = "已核销", Order = 2)]
	Verified
}
