using Newtonsoft.Json;


namespace Order.Main.Models.pay
{
	/// <summary>
	/// Has no JsonProperty attributes, so with default Newtonsoft settings the keys are the
	/// property names as written; renaming a property renames its key.
	/// </summary>
	public class SchoolPayQueryParam
	{
		/// <summary>
		/// 版本号
		/// </summary>
		public string payVer { get; set; }

		/// <summary>
		/// 交易类型  ( 订单查询：QUERY) ，可为空 
		/// </summary>
		public string payType { get; set; }

		/// <summary>
		/// 代理商id
		/// </summary>
		public string groupId { get; set; }

		/// <summary>
		/// 商户号
		/// </summary>
		public string merchantNo { get; set; }

		/// <summary>
		/// 终端编码
		/// </summary>
		public string terminalNo { get; set; }

		/// <summary>
		/// 终端流水号。填写流水号情况
		/// </summary>
		public string terminalTrace { get; set; }

		/// <summary>
		/// 终端日期字串。填写流水号情况
		/// </summary>
		public string terminalTime { get; set; }

		/// <summary>
		/// 支付平台流水号
		/// </summary>
		public string payTrace { get; set; }

		/// <summary>
		/// 支付平台订单日期
		/// </summary>
		public string payTime { get; set; }

		/// <summary>
		/// 交易类型     A=公众号支付 B=扫码支付 C=移动设备支付 D=刷卡支付 E=统一扫码， 填写原交易类型
		/// </summary>
		public string tradeType { get; set; }

		/// <summary>
		/// 商家订单号，填写原支付的上送的商家订单号
		/// </summary>

		public string outTradeNo { get; set; }


	}
}
