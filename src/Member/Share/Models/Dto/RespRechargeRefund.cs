using Newtonsoft.Json;
using System.Collections.Generic;

namespace Member.Share.Models.Dto
{
    /// <summary>
    /// 会员充值退款响应模型
    /// </summary>
    public class RespRechargeRefund
    {
		/// <summary>
		/// 账户余额
		/// </summary>
		[JsonProperty("balance")]
		public int Balance { get; set; }

		/// <summary>
		/// 剩余赠送余额信息
		/// </summary>
		[JsonProperty("giveBalance")]
		public int GiveBalance { get; set; }

		/// <summary>
		/// 会员退款余额账目列表
		/// </summary>
		[JsonProperty("memberRefundBalanceQueryList")]
		public List<MemberRefundBalanceQuery> MemberRefundBalanceQueryList { get; set; }

		/// <summary>
		/// 账户积分
		/// </summary>
		[JsonProperty("score")]
		public int Score { get; set; }


		/// <summary>
		/// 退款结果
		/// </summary>
		[JsonProperty("status")]
		public int Status { get; set; }

	}
}
