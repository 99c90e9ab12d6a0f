/*
 * Wraps an API response and converts its Data to a list of EnumResp on first read. The list is
 * cached, so later reads return the same instance.
 */
using System.Collections.Generic;
using Newtonsoft.Json.Linq;
using Order.Main.Http;
using System.Text.Json;

namespace Order.Main.Models.Http.Response
{
    public class QueryOrderSourceListResultModel : ApiResponse
    {
        private List<EnumResp> _actualData;

        public List<EnumResp> ActualData
        {
            get
            {
                // A null conversion result is retried on the next read.
                if (_actualData == null && Data != null)
                {
                    _actualData = Data?.ToDynamicObject<List<EnumResp>>();
                }
                return _actualData;
            }
            set { _actualData = value; }
        }
    }
}
