/*
 * Exposes the response Data as a list of PayTypeStaticResp rows, converted on the first ActualData
 * read and cached in _actualData.
 */
using Newtonsoft.Json;
using System.Collections.Generic;
using Cashier.Common.Http;

namespace Shared.Model.Response
{
    public class PayTypeStaticResultModel : ApiResponse
    {
        private List<PayTypeStaticResp> _actualData;
        public new List<PayTypeStaticResp> ActualData
        {
            get
            {
                if (_actualData == null && Data != null)
                {
                    // Runs again only while the cached result is null, so changes made to Data
                    // after a successful conversion are not picked up.
                    _actualData = Data.ToDynamicObject<List<PayTypeStaticResp>>();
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
