using Newtonsoft.Json;
using Newtonsoft.Json.Linq;


using System.Collections.Generic;

namespace Order.Main.Models.pay
{
    /// <summary>
    /// 通过接口发起订单查询请求的响应
    /// </summary>
    public class SchoolPayResponseQuery
	{
		/// <summary>
		/// 响应码，发起码是否响应  true 响应  false 未响应
		/// </summary>
		public bool success { get; set; }
		/// <summary>
		/// 成功响应，则返回错误原因
		/// </summary>

		public string respMsg { get; set; }
		/// <summary>
		/// success 为false，返回的错误错误码 999999 系统错误,  100007 交易劫持警告 ,999010未登录
		/// </summary>
		public string respCode { get; set; }

		/// <summary>
		/// 对象，业务通用的参数都包含在这里面
		/// </summary>
		public SchoolPayParam data { get; set; }

    }

    public class SchoolPayParam
    {
		/// <summary>
		/// 查询状态描述
		/// </summary>

		public string stateMsg { get; set; }

		/// <summary>
		/// 商户名称
		/// </summary>
		public string merchantName { get; set; }

		/// <summary>
		/// 商户号
		/// </summary>
		public string merchantNo { get; set; }

		/// <summary>
		/// 终端id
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
		/// 微信交易查询功能 用完成时间
		/// </summary>
		public string endTime { get; set; }

		/// <summary>
		/// 商家订单号，填写原支付的上送的商家订单号
		/// </summary>
		public string outTradeNo { get; set; }


		/// <summary>
		/// Snake-case name, unlike the other members; default Newtonsoft matching ignores case but
		/// not the underscore, and the list stays null when the key is absent.
		/// </summary>
		public List<SchoolPayParam_OrderInfo> trade_list { get; set; }
	}

    /// <summary>
    /// Mixes public fields and properties; Newtonsoft fills public fields too. Amounts and times
    /// are strings, endTime as yyyyMMddHHmmss, so callers must parse them.
    /// </summary>
    public class SchoolPayParam_OrderInfo
    {
		/// <summary>
		/// 实际支付渠道 101 微信,102 支付宝,103 微信刷卡（包含支付宝与微信） 401 银联
		/// </summary>
		public string bankType;

		/// <summary>
		/// 1
		///交易类型
		///1消费   2退货  3查询
		/// </summary>
		public string tradeType;

		/// <summary>
		///商家应结金额
		/// </summary>
		public string receiptFee;
		/// <summary>
		/// 原始交易订单金额
		/// </summary>
		public string totalFee;
		/// <summary>
		/// yyyyMMddHHmmss
		///交易完成时间
		/// </summary>
		public string endTime;
		/// <summary>
		/// 商户订单号
		/// </summary>
		public string outTradeNo;
		/// <summary>
		/// string	50	原交易流水号
		/// </summary>
		public string channelTradeNo;

		/// <summary>
		/// 交易订单状态
		/// </summary>
		public string orderState { get; set; }

		/// <summary>
		/// 微信交易订单状态描述
		/// </summary>
		public string stateMsg { get; set; }
	}


}
