using Newtonsoft.Json;

namespace Member.Share.Models.Dto
{
	/// <summary>
	/// 会员充值支付响应模型
	/// </summary>
	public class RespRechargePay
	{
		/// <summary>
		/// 实际支付金额
		/// </summary>
		[JsonProperty("actualAmt")]
		public decimal ActualAmt { get; set; }

		/// <summary>
		/// 余额
		/// </summary>
		[JsonProperty("balance")]
		public decimal Balance { get; set; }

		/// <summary>
		/// 赠送金额
		/// </summary>
		[JsonProperty("giveAmt")]
		public decimal GiveAmt { get; set; }

		/// <summary>
		/// 赠送积分
		/// </summary>
		[JsonProperty("giveScore")]
		public int GiveScore { get; set; }

		/// <summary>
		/// 会员卡号
		/// </summary>
		[JsonProperty("memberCardNo")]
		public string MemberCardNo { get; set; }

		/// <summary>
		/// 会员昵称
		/// </summary>
		[JsonProperty("nickName")]
		public string NickName { get; set; }

		/// <summary>
		/// 旧余额
		/// </summary>
		[JsonProperty("oldBalance")]
		public decimal OldBalance { get; set; }

		/// <summary>
		/// 渠道订单号
		/// </summary>
		[JsonProperty("outTradeNo")]
		public string OutTradeNo { get; set; }

		/// <summary>
		/// 支付结果代码
		/// </summary>
		[JsonProperty("payResultCode")]
		public string PayResultCode { get; set; }

		/// <summary>
		/// 手机号
		/// </summary>
		[JsonProperty("phone")]
		public string Phone { get; set; }

		/// <summary>
		/// 支付方式标识
		/// </summary>
		[JsonProperty("pmSign")]
		public string PmSign { get; set; }

		/// <summary>
		/// 支付方式名称
		/// </summary>
		[JsonProperty("pmSignName")]
		public string PmSignName { get; set; }

		/// <summary>
		/// 剩余可用积分
		/// </summary>
		[JsonProperty("remainScore")]
		public int RemainScore { get; set; }

		/// <summary>
		/// 返回描述
		/// </summary>
		[JsonProperty("returnMsg")]
		public string ReturnMsg { get; set; }

		/// <summary>
		/// 总金额
		/// </summary>
		[JsonProperty("totalFee")]
		public decimal TotalFee { get; set; }

		/// <summary>
		/// 交易编码（业务流水号）
		/// </summary>
		[JsonProperty("tradeNo")]
		public string TradeNo { get; set; }

		/// <summary>
		/// 交易时间
		/// </summary>
		[JsonProperty("tradeTime")]
		public string TradeTime { get; set; }


	}
}
