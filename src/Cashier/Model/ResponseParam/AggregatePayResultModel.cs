/*
 * Wraps an ApiResponse and turns its Data into an AggregatePayResp on first read, then keeps it.
 * AggregatePayResp holds the fields of one payment outcome.
 */
using Cashier.Common.Http;

namespace Cashier.Model.ResponseParam
{
    public class AggregatePayResultModel : ApiResponse
    {
        /// <summary>
        /// Cache for the converted payload; null means it is not yet converted or the conversion
        /// gave null.
        /// </summary>
        private AggregatePayResp _actualData;

        public AggregatePayResp ActualData
        {
            get
            {
                // Converts only while the cache is empty and Data is present. If ToDynamicObject
                // returns null, the next read tries again.
                if (_actualData == null && Data != null)
                {
                    _actualData = Data.ToDynamicObject<AggregatePayResp>();
                }

                return _actualData;
            }
            // Assigning replaces the cache, so later reads return this value and never look at
            // Data.
            set { _actualData = value; }
        }
    }

    /// <summary>
    /// payResult, experience and score are ints, while the money fields totalFee and receiptFee are
    /// strings.
    /// </summary>
    public class AggregatePayResp
    {
        /// <summary>
        ///     支付结果 1成功，2失败，3支付中
        /// </summary>
        public int payResult { get; set; }

        /// <summary>
        ///    支付方式编码
        /// </summary>
        public string payType { get; set; }

        /// <summary>
        ///     商户订单号
        /// </summary>
        public string outTradeNo { get; set; }

        /// <summary>
        ///     渠道订单号
        /// </summary>
        public string channelOrderNo { get; set; }

        /// <summary>
        ///     支付结束时间
        /// </summary>
        public string endTime { get; set; }

        /// <summary>
        ///     消费金额
        /// </summary>
        public string totalFee { get; set; }

        /// <summary>
        ///     实收金额
        /// </summary>
        public string receiptFee { get; set; }

        /// <summary>
        ///     获得会员成长值
        /// </summary>
        public int experience { get; set; }

        /// <summary>
        ///     获得会员积分
        /// </summary>
        public int score { get; set; }

        /// <summary>
        /// 会员交易订单号
        /// </summary>
        public string memberOutTradeNo { get; set; }
    }
}
