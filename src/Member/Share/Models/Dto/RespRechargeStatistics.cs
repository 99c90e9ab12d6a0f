using Newtonsoft.Json;
using System.Collections.Generic;

namespace Member.Share.Models.Dto
{
	/// <summary>
	/// 会员充值统计报表响应模型
	/// </summary>
	public class RespRechargeStatistics
	{
		/// <summary>
		/// 支付方式分组数据列表
		/// </summary>
		[JsonProperty("pmSignGroup")]
		public List<PmSignRechargeStatistics> PmSignGroup { get; set; }

		/// <summary>
		/// 总数量
		/// </summary>
		[JsonProperty("sumNum")]
		public int SumNum { get; set; }

		/// <summary>
		/// 总金额
		/// </summary>
		[JsonProperty("sunBalance")]
		public string SunBalance { get; set; }

	}
}
