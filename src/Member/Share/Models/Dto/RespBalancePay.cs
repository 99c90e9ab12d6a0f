using Newtonsoft.Json;

namespace Member.Share.Models.Dto
{
	/// <summary>
	/// 会员余额支付响应模型。
	/// 包含金额、积分、小票号等信息。
	/// </summary>
	public class RespBalancePay
	{
		/// <summary>
		/// 实际支付金额（单位：元）
		/// </summary>
		[JsonProperty("actualAmt")]
		public decimal ActualAmt { get; set; }

		/// <summary>
		/// 会员编号（业务唯一标识）
		/// </summary>
		[JsonProperty("memberNo")]
		public string MemberNo { get; set; }

		/// <summary>
		/// 交易时间
		/// </summary>
		[JsonProperty("terminalTime")]
		public string TerminalTime { get; set; }

		/// <summary>
		/// 终端小票号
		/// </summary>
		[JsonProperty("terminalTrace")]
		public string TerminalTrace { get; set; }

		/// <summary>
		/// 总金额（单位：元）
		/// </summary>
		[JsonProperty("totalFee")]
		public decimal TotalFee { get; set; }

		/// <summary>
		/// 网关交易号
		/// </summary>
		[JsonProperty("tradeNo")]
		public string TradeNo { get; set; }


		/// <summary>
		/// 当前余额
		/// </summary>
		[JsonProperty("currBalance")]
		public string CurrBalance { get; set; }

		/// <summary>
		/// 当前积分
		/// </summary>
		[JsonProperty("currScore")]
		public string CurrScore { get; set; }
	}
}
