using System.Collections.Generic;

namespace Cashier.Model.RequestParam.Pay
{

    /// <summary>
    /// Aggregated payment request. BasePayListInfoList holds one entry per payment method. It is
    /// not initialised, so it serializes as null unless assigned. paidAmt is a string amount.
    /// </summary>
    public class AggregatePayReq
    {
        /// <summary>
        /// 支付方式
        /// </summary>
        public List<BasePayInfo> BasePayListInfoList { get; set; }

        /// <summary>
        /// memberNo 会员号
        /// </summary>
        public string memberNo { get; set; }
        /// <summary>
        /// 会员卡号
        /// </summary>
        public string memberCardNo { get; set; }
        /// <summary>
        /// 新商户号
        /// </summary>
        public string merchantNo { get; set; }

        /// <summary>
        /// 交易订单号
        /// </summary>
        public string orderNo { get; set; }

        /// <summary>
        /// 零售系统支付金额
        /// </summary>
        public string paidAmt { get; set; }

        /// <summary>
        /// 门店ID
        /// </summary>
        public string storeId { get; set; }

        /// <summary>
        /// 终端交易时间,格式为yyyy-MM-dd HH:mm:ss
        /// </summary>
        public string terminalTime { get; set; }

        /// <summary>
        /// 终端交易流水序列号(若与上次交易时传入的相同，则会认为是重复交易)
        /// </summary>
        public string terminalTrace { get; set; }
    }
}
