/*
 * Exposes the response Data as a list of DiscountStatisResp discount rows, converted on the first
 * ActualData read and cached.
 */
using Newtonsoft.Json;
using System.Collections.Generic;
using Cashier.Common.Http;

namespace Shared.Model.Response
{
    public class DiscountStatisResultModel : ApiResponse
    {
        private List<DiscountStatisResp> _actualData;
        public new List<DiscountStatisResp> ActualData
        {
            // Returns null while Data is null; if the conversion yields null, it is tried again on
            // each read.
            get
            {
                if (_actualData == null && Data != null)
                {
                    _actualData = Data.ToDynamicObject<List<DiscountStatisResp>>();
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
