/*
 * Exposes the response Data as a list of MemberStataic rows by pay type, converted on the first
 * ActualData read and cached in _actualData.
 */
using Newtonsoft.Json;
using System.Collections.Generic;
using Cashier.Common.Http;

namespace Shared.Model.Response
{
    public class MemberStataicResultModel : ApiResponse
    {
        private List<MemberStataic> _actualData;
        public new List<MemberStataic> ActualData
        {
            // Nothing is converted while Data is null.
            get
            {
                if (_actualData == null && Data != null)
                {
                    _actualData = Data.ToDynamicObject<List<MemberStataic>>();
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
