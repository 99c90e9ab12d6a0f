/*
 * Exposes the response Data as a list of string-keyed decimal dictionaries, converted on the first
 * ActualData read and then cached.
 */
using Newtonsoft.Json;
using System.Collections.Generic;
using Cashier.Common.Http;

namespace Shared.Model.Response
{
    public class NetSalesAmtResultModel : ApiResponse
    {
        private List<Dictionary<string, decimal>> _actualData;
        public new List<Dictionary<string, decimal>> ActualData
        {
            get
            {
                if (_actualData == null && Data != null)
                {
                    // The keys come from the payload as they are; no model class fixes their
                    // names.
                    _actualData = Data.ToDynamicObject<List<Dictionary<string, decimal>>>();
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
