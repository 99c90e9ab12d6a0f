/*
 * Wraps an API response and turns its Data into an OrderStatsResp on first read.
 */
using Newtonsoft.Json.Linq;
using Order.Main.Http;
using System.Text.Json;

namespace Order.Main.Models.Http.Response
{
    public class QueryOrderStatsResultModel : ApiResponse
    {
        private OrderStatsResp _actualData;

        public OrderStatsResp ActualData
        {
            get
            {
                // Once a value is cached, later changes to Data are ignored, and assigning
                // ActualData replaces the cache.
                if (_actualData == null && Data != null)
                {
                    _actualData = Data?.ToDynamicObject<OrderStatsResp>();
                }
                return _actualData;
            }
            set { _actualData = value; }
        }
    }
}
