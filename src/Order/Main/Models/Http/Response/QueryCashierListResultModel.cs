/*
 * Wraps an API response whose Data is converted to a BaseSlideListCashierResp on first read and
 * then cached, so later reads return that same object.
 */
using Newtonsoft.Json.Linq;
using Order.Main.Http;
using System.Text.Json;

namespace Order.Main.Models.Http.Response
{
    public class QueryCashierListResultModel : ApiResponse
    {   
        private BaseSlideListCashierResp _actualData;

        public BaseSlideListCashierResp ActualData
        {
            get
            {
                // If the conversion yields null, the next read tries again, and a value set
                // directly always wins.
                if (_actualData == null && Data != null)
                {
                    _actualData = Data?.ToDynamicObject<BaseSlideListCashierResp>();
                }
                return _actualData;
            }
            set { _actualData = value; }
        }
    }
}
