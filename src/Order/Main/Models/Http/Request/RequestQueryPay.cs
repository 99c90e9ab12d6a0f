using Cashier.Common.Extens;

namespace Order.Main.Models.Http.Request
{
    /// <summary>
    /// Payment status query with snake_case names serialized as written. total_fee is a string of
    /// whole fen, so 12.50 becomes "1250". amount is a separate decimal and always serializes, as 0
    /// when unset.
    /// </summary>
    [RequestName("pay/open/query")]
    public class RequestQueryPay
    {   

        /// <summary>
        /// 商户订单号 【不为空】
        /// </summary>
        public string out_trade_no { get; set; }

        /// <summary>
        ///  终端交易流水号 【不超过128字符,为空时由支付中心自动生成】
        /// </summary>
        public string terminal_trace { get; set; }

        /// <summary>
        /// 终端交易时间 【为空时由支付中心自动生成】
        /// 1. yyyyMMddHHmmss
        /// </summary>
        public string terminal_time { get; set; }

        /// <summary>
        /// 订单金额（单位分）【不超过10位整数】
        /// </summary>
        public string total_fee { get; set; }

        /// <summary>
        ///  商户号【不超过32位数字和字母】
        /// </summary>
        public string merchant_no { get; set; }

        /// <summary>
        /// 终端设备号【不超过32位数字和字母】
        /// </summary>
        public string terminal_id { get; set; }

        /// <summary>
        /// 订单金额
        /// </summary>
        public decimal amount { get; set; }
    }
}
