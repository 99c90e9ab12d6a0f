using Newtonsoft.Json;

namespace Member.Share.Models.Dto
{
	/// <summary>
	/// 查询会员统计响应模型
	/// </summary>
	public class RspQueryMemberSummary
	{
		/// <summary>
		/// 总余额
		/// </summary>
		[JsonProperty("balance")]
		public string Balance { get; set; }

		/// <summary>
		/// 已过期的总积分
		/// </summary>
		[JsonProperty("expire_score")]
		public string ExpireScore { get; set; }

		/// <summary>
		/// 赠送总余额
		/// </summary>
		[JsonProperty("give_balance")]
		public string GiveBalance { get; set; }

		/// <summary>
		/// 总获取积分
		/// </summary>
		[JsonProperty("in_score")]
		public string InScore { get; set; }

		/// <summary>
		/// 充值总金额
		/// </summary>
		[JsonProperty("recharge_amt")]
		public string RechargeAmt { get; set; }

		/// <summary>
		/// 充值余额
		/// </summary>
		[JsonProperty("recharge_balance")]
		public string RechargeBalance { get; set; }

		/// <summary>
		/// 充值余额总抵扣消费金额
		/// </summary>
		[JsonProperty("recharge_balance_amt")]
		public string RechargeBalanceAmt { get; set; }

		/// <summary>
		/// 充值赠送余额发放总金额
		/// </summary>
		[JsonProperty("recharge_give_amt")]
		public string RechargeGiveAmt { get; set; }

		/// <summary>
		/// 总积分
		/// </summary>
		[JsonProperty("score")]
		public string Score { get; set; }

		/// <summary>
		/// 已使用总积分
		/// </summary>
		[JsonProperty("use_score")]
		public string UseScore { get; set; }

	}
}
