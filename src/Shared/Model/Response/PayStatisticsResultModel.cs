/*
 * Exposes the response Data as a PayStatisticsResp, converted on the first ActualData read, with
 * the cached object returned afterwards.
 */
using Newtonsoft.Json;
using Cashier.Common.Http;

namespace Shared.Model.Response
{
    public class PayStatisticsResultModel : ApiResponse
    {
        private PayStatisticsResp _actualData;
        /// <summary>
        /// Because it is declared new, it is reached only through a PayStatisticsResultModel-typed
        /// reference.
        /// </summary>
        public new PayStatisticsResp ActualData
        {
            get
            {
                if (_actualData == null && Data != null)
                {
                    _actualData = Data.ToDynamicObject<PayStatisticsResp>();
                }

                return _actualData;
            }
            set
            {
                _actualData = value;
            }
        }
    }
}
