namespace Cashier.Model.RequestParam.Pay
{
    /// <summary>
    /// Status query for an aggregated payment. orderNo, memberCardNo and the terminal fields match
    /// those of AggregatePayReq.
    /// </summary>
    public class AggregatePayQueryReq
    {
        /// <summary>
        /// 交易订单号
        /// </summary>
        public string orderNo { get; set; }
        /// <summary>
        /// 终端交易时间,格式为yyyy-MM-dd HH:mm:ss
        /// </summary>
        public string terminalTime { get; set; }
        /// <summary>
        /// 终端交易流水序列号(若与上次交易时传入的相同，则会认为是重复交易)
        /// </summary>
        public string terminalTrace { get; set; }
        /// <summary>
        /// 会员卡号
        /// </summary>
        public string memberCardNo { get; set; }
    }
}
