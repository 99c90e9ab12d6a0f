/*
 * Wraps the QR-payment response; on first read ActualData converts Data into a PayQrResp holding
 * the order number, amount, pay URL and status, and caches it.
 */
using Cashier.Common.Http;

namespace ServiceMark.Share.Model.Response
{
    public class PayQrCodeResultModel : ApiResponse
    {
        PayQrResp _actualData;

        public PayQrResp ActualData
        {
            get
            {
                // Skips conversion when a value is already cached or when Data is null; in the
                // latter case null is returned and nothing is cached.
                if (_actualData == null && Data != null)
                {
                    _actualData = Data.ToDynamicObject<PayQrResp>();
                }
                return _actualData;
            }
            set => _actualData = value;
        }
    }

    public class PayQrResp
    {
        /// <summary>
        /// 收银状态  UNPAID 待支付，PAYING 支付中，PAYFAIL 支付失败，PAYSUCCESS 支付成功
        /// </summary>
        public string payStatus { get; set; }

        /// <summary>
        /// 商户自行生成
        /// </summary>
        public string orderNo { get; set; }

        /// <summary>
        /// 金额
        /// </summary>
        public decimal amount { get; set; }

        /// <summary>
        /// 二维码链接
        /// </summary>
        public string payUrl { get; set; }
    }

}
