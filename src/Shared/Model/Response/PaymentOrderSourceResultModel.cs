/*
 * Exposes the response Data as a list of PaymentOrderSourceResp rows, converted on the first
 * ActualData read and then served from _actualData.
 */
using Newtonsoft.Json;
using System.Collections.Generic;
using Cashier.Common.Http;

namespace Shared.Model.Response
{
    public class PaymentOrderSourceResultModel : ApiResponse
    {
        private List<PaymentOrderSourceResp> _actualData;
        public new List<PaymentOrderSourceResp> ActualData
        {
            get
            {
                // Both checks are needed: skip the conversion when a value is already cached, and
                // skip it when there is no Data to convert.
                if (_actualData == null && Data != null)
                {
                    _actualData = Data.ToDynamicObject<List<PaymentOrderSourceResp>>();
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
