using Newtonsoft.Json;
using System.Collections.Generic;

namespace Member.Share.Models.Dto
{
	/// <summary>
	/// 退款时会员余额账目查询结果模型
	/// </summary>
	public class RespMemberRefundBalanceQuery
	{
		/// <summary>
		/// 会员退款余额账目列表
		/// </summary>
		[JsonProperty("memberRefundBalanceQueryList")]
		public List<MemberRefundBalanceQuery> MemberRefundBalanceQueryList { get; set; }
	}
}
