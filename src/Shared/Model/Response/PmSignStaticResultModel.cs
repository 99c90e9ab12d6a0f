/*
 * Exposes the response Data as a list of PmSignStaticResp rows, converted on the first ActualData
 * read and cached.
 */
using Newtonsoft.Json;
using System.Collections.Generic;
using Cashier.Common.Http;

namespace Shared.Model.Response
{
    public class PmSignStaticResultModel : ApiResponse
    {
        private List<PmSignStaticResp> _actualData;
        public new List<PmSignStaticResp> ActualData
        {
            get
            {
                if (_actualData == null && Data != null)
                {
                    _actualData = Data.ToDynamicObject<List<PmSignStaticResp>>();
                }

                return _actualData;
            }
            // Assigning a value replaces the cache, and assigning null lets the next read convert
            // Data again.
            set
            {
                _actualData = value;
            }
        }
    }
}
