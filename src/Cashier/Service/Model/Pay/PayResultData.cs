using Cashier.Common.Enums.PayEnums;

namespace Cashier.Service.Model.Pay
{
    /// <summary>
    /// Payment outcome together with the order identifiers sent. ResponseData holds its own
    /// out_trade_no and terminal_trace, which may differ from these.
    /// </summary>
    public class PayResultData
    {
        /// <summary>
        /// 支付结果
        /// </summary>
        public PaymentResult PayResult { get; set; }

        /// <summary>
        /// 商户订单号
        /// </summary>
        public string out_trade_no { get; set; }

        /// <summary>
        /// 终端交易流水号
        /// </summary>
        public string terminal_trace { get; set; }

        /// <summary>
        /// 终端交易时间
        /// </summary>
        public string terminal_time { get; set; }
        public string pmsign { get; set; }

        //返回的支付相关数据
        public ResponsePay ResponseData { get; set; }
    }
}
