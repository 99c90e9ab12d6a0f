using Infrastructure.DTO.Paramter;

namespace Cashier.Dtos.Param
{
    /// <summary>
    /// Input for a payment flow. IsN7 is a bool here, while OrderParamter and
    /// CasherSureOrderModelDto carry it as an int 0 or 1, so values need converting between them.
    /// </summary>
    public class CreteFlowParam
    {
        /// <summary>
        /// traceTime follows the 14-digit yyyyMMddHHmmss form documented on
        /// SymeDorOrderDto.TraceTime.
        /// </summary>
        public string traceNo { get; set; }
        public string traceTime { get; set; }
        public decimal originAmt { get; set; }
        public decimal discAmt { get; set; }
        public MemberDetailDto memberInfo { get; set; }
        public int payType { get; set; }
        /// <summary>
        /// 付款金额
        /// </summary>
        public decimal paymentAmt { get; set; }
        /// <summary>
        /// 行业外编码
        /// </summary>
        public string PmSign { get; set; }
        /// <summary>
        /// 行业外编码
        /// </summary>
        public string PmSignName { get; set; }
        /// <summary>
        /// 找零金额
        /// </summary>
        public decimal changeAmt { get; set; }
        /// <summary>
        /// 安卓5.39参数
        /// </summary>
        public object FlowPayStatus { get; set; }
        /// <summary>
        /// 商户交易单号
        /// </summary>
        public string OutTradeNo { get; set; }
        /// <summary>
        /// N7；0/null-普通type，1-n7类型支付
        /// </summary>
        public bool IsN7 { get; set; }
        /// <summary>
        /// 扣款金额
        /// </summary>
        public decimal PoundageAmt;
    }
}
