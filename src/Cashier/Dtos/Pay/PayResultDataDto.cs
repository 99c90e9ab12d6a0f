/*
 * Payment outcome: an int result code, trade and terminal identifiers, and the gateway reply as a
 * ResponsePayDto.
 */
namespace Cashier.Dtos.Pay
{
    public class PayResultDataDto
    {
        public int PayResult { get; set; }
        public string out_trade_no { get; set; }
        public string terminal_trace { get; set; }
        public string terminal_time { get; set; }
        /// <summary>
        /// 业务返回信息，json序列化
        /// </summary>
        public ResponsePayDto ResponseData { get; set; }
    }
}
