/*
 * Wraps an API response whose Data is read as a string on first access. The result is cached, so
 * later changes to Data are not reflected.
 */
using Newtonsoft.Json.Linq;
using Order.Main.Http;
using System.Text.Json;

namespace Order.Main.Models.Http.Response
{
    public class RefundSmsResultModel : ApiResponse
    {
        private string _actualData;

        public string ActualData
        {
            get
            {
                if (_actualData == null && Data != null)
                {
                    _actualData = Data?.ToDynamicObject<string>();
                }
                return _actualData;
            }
            set { _actualData = value; }
        }
    }
}
