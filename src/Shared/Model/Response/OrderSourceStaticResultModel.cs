/*
 * Exposes the response Data as a list of OrderSourceStaticResp rows, converted on the first
 * ActualData read and cached.
 */
using Newtonsoft.Json;
using System.Collections.Generic;
using Cashier.Common.Http;

namespace Shared.Model.Response
{
    public class OrderSourceStaticResultModel : ApiResponse
    {
        private List<OrderSourceStaticResp> _actualData;
        public new List<OrderSourceStaticResp> ActualData
        {
            // The conversion runs only when the cache is empty and Data is non-null; otherwise the
            // cached list, or null, is returned.
            get
            {
                if (_actualData == null && Data != null)
                {
                    _actualData = Data.ToDynamicObject<List<OrderSourceStaticResp>>();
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
