/*
 * Exposes the response Data as an InvOverViewResp inventory overview, converted on the first
 * ActualData read and cached.
 */
using Newtonsoft.Json;
using Cashier.Common.Http;

namespace Shared.Model.Response
{
    public class InvOverViewResultModel : ApiResponse
    {
        private InvOverViewResp _actualData;
        public new InvOverViewResp ActualData
        {
            get
            {
                if (_actualData == null && Data != null)
                {
                    _actualData = Data.ToDynamicObject<InvOverViewResp>();
                }

                return _actualData;
            }
            // Assigning a value skips the conversion, and assigning null makes the next read
            // convert Data again.
            set
            {
                _actualData = value;
            }
        }
    }
}
