using Newtonsoft.Json;

namespace Member.Share.Models.Dto
{
	/// <summary>
	/// 按支付方式分组的充值统计模型
	/// </summary>
	public class PmSignRechargeStatistics
	{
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
		/// 总数量
		/// </summary>
		[JsonProperty("sumNum")]
		public int SumNum { get; set; }

		/// <summary>
		/// 总金额
		/// </summary>
		[JsonProperty("sunBalance")]
		public decimal SunBalance { get; set; }
	}
}
