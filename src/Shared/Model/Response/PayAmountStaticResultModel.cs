/*
 * Exposes the response Data as a single PayAmountStaticResp payment summary, converted once on the
 * first ActualData read.
 */
using Newtonsoft.Json;
using Cashier.Common.Http;

namespace Shared.Model.Response
{
    public class PayAmountStaticResultModel : ApiResponse
    {
        private PayAmountStaticResp _actualData;
        public new PayAmountStaticResp ActualData
        {
            get
            {
                if (_actualData == null && Data != null)
                {
                    _actualData = Data.ToDynamicObject<PayAmountStaticResp>();
                }

                return _actualData;
            }
            // Setting a value replaces the cached summary, and later reads return it without
            // touching Data.
            set
            {
                _actualData = value;
            }
        }
    }
}
