/*
 * Member lookup keys, each tagged with an EnumMeta Code string. None is -1 with Code "None", and
 * Id begins the implicit numbering at 0.
 */
using Cashier.Common.Enums;

namespace Cashier.Model.Enums;

public enum MemberSearchType
{
	[EnumMeta(Code = nameof(None))]
	None = -1,

	[EnumMeta(Code = "id")]
	Id,

	[EnumMeta(Code = "mobile")]
	Mobile,

	/// <summary>
	/// 会员编号
	/// </summary>
	[EnumMeta(Code = "memberNo")]
	MemberNo,

	[EnumMeta(Code = "cardNo")]
	CardNo,
}
