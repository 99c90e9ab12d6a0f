using Cashier.Model.RequestParam.Pay;

namespace Cashier.Infrastructure.Model.Pay
{
    /// <summary>
    /// Fields every payment query needs: order number, trace number and terminal time.
    /// </summary>
    public class QueryBaseParamter
    {
		/// <summary>
		/// 订单号
		/// </summary>
		public string out_trade_no { get; set; }
		/// <summary>
		/// 终端交易流水号，POS上每笔交易的流水。
		/// 计数器，一般以4位数表示。（不可为空）
		/// </summary>
		public string terminal_trace { get; set; }
		/// <summary>
		/// 终端交易时间，POS上的时间。YYYY-MM-DD HH:MM:SS，（不可为空）
		/// </summary>
		public string terminal_time { get; set; }
	}

    /// <summary>
    /// Adds the optional query fields; memberOutTradeNo is only filled for the member pay confirm
    /// step.
    /// </summary>
    public class QueryParamter : QueryBaseParamter
    {
		/// <summary>
		/// 商户编号，选填
		/// </summary>
		public string merchant_no { get; set; }
		/// <summary>
		/// 终端编号,选填
		/// </summary>
		public string terminal_no { get; set; }
		/// <summary>
		/// 订单总金额，单位为元 选填
		/// </summary>
		public string total_fee { get; set; }	
		public string orderNo { get; set; }
        public string url { get; set; }
		public string memberCardNo { get; set; }
		/// <summary>
		/// 会员消费核销码
		/// MEMBER-PAY-CONFIRM 这个操作，要填写
		/// </summary>
		public string memberOutTradeNo { get; set; }
	}
}
