/*
 * Wraps an API response and converts its Data once into a list of EnumResp. The setter lets a
 * caller supply the list directly and skip the conversion.
 */
using System.Collections.Generic;
using Newtonsoft.Json.Linq;
using Order.Main.Http;
using System.Text.Json;

namespace Order.Main.Models.Http.Response
{
    public class QueryPmSignListResultModel : ApiResponse
    {
        private List<EnumResp> _actualData;

        public List<EnumResp> ActualData
        {
            get
            {
                // The conversion runs only while the cache is null and Data exists.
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
