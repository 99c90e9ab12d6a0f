/*
 * Wraps the payment-query response and exposes it as a PayQueryResp through ActualData, converting
 * Data once and caching the result.
 */
using Cashier.Common.Http;

namespace ServiceMark.Share.Model.Response
{
    public class PayQueryResultModel : ApiResponse
    {
        PayQueryResp _actualData;

        public PayQueryResp ActualData
        {
            get
            {
                // A null Data leaves the cache empty, so each read returns null until Data becomes
                // non-null.
                if (_actualData == null && Data != null)
                {
                    _actualData = Data.ToDynamicObject<PayQueryResp>();
                }
                return _actualData;
            }
            set => _actualData = value;
        }
    }

    public class PayQueryResp
    {
        /// <summary>
        /// 返回码（SUCCESS 或 PAY_FAILED）
        /// </summary>
        public string resultCode { get; set; }

        /// <summary>
        /// /结果描述
        /// </summary>
        public string resultMsg { get; set; }
    }

}
