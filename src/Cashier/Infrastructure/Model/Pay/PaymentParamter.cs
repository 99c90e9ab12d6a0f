using Cashier.Model.RequestParam.Pay;
using System.Collections.Generic;

namespace Cashier.Infrastructure.Model.Pay
{
    /// <summary>
    /// Payment request fields; amounts are text in yuan, and terminal_trace and terminal_time must
    /// be filled.
    /// </summary>
    public class PaymentParamter
    {
        /// <summary>
        /// 商品描述 KIOSK收银机
        /// </summary>
        public string order_body { get; set; } 
		/// <summary>
		/// 用户的附加值，在返回表中原样返回
		/// </summary>
		public string attach { get; set; }
		/// <summary>
		/// 授权码
		/// </summary>
		public string auth_no { get; set; }
		/// <summary>
		/// 终端交易流水号，POS上每笔交易的流水。
		/// 计数器，一般以4位数表示。（不可为空）
		/// </summary>
		public string terminal_trace { get; set; }
		/// <summary>
		/// 终端交易时间，POS上的时间。YYYY-MM-DD HH:MM:SS，（不可为空）
		/// </summary>
		public string terminal_time { get; set; }
		/// <summary>
		/// 订单总金额，单位为元
		/// </summary>
		public string total_fee { get; set; }
		/// <summary>
		/// 商户编号
		/// </summary>
		public string merchant_no { get; set; } 
		/// <summary>
		/// 终端编号
		/// </summary>
		public string terminal_no { get; set; }
        public string url { get; set; }
        /// <summary>
        /// n7tab终端号
        /// </summary>
        public string n7TerminalId { get; set; }
        /// <summary>
        /// 订单号
        /// </summary>
        public string out_trade_no { get; set; }
        /// <summary>
        /// A public field rather than a property; Newtonsoft.Json still serializes public fields by
        /// default.
        /// </summary>
        public string operator_id;

        /// <summary>
        /// Per-payment breakdown carried with the request.
        /// </summary>
        public List<BasePayInfo> BasePayListInfoList { get; set; }

        public string memberNo { get; set; }
        public string memberCardNo { get; set; }
        public string orderNo { get; set; }
    }
}
