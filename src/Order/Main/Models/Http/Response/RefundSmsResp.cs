/*
 * Holder for a single Code string, written under the key Code.
 */
using Newtonsoft.Json;
using Order.Main.Http;

namespace Order.Main.Models.Http.Response
{
    public class RefundSmsResp
    {
        public string Code { get; set; }
    }
}
