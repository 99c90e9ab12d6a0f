/*
 * JSON request body holding print and broadcast content, serialized by Newtonsoft.Json under
 * camelCase names; the defaults are one copy, print model PRINT, print type 1 and money 0.
 */
using Newtonsoft.Json;

namespace Printer.Model.Http.Printer.Request
{
    public class PrintBroadcast
    {
        [JsonProperty("broadcastContent")]
        public string BroadcastContent { get; set; }

        [JsonProperty("printContent")]
        public string PrintContent { get; set; }

        [JsonProperty("printCopies")]
        public int PrintCopies { get; set; } = 1;

        [JsonProperty("printModel")]
        public string PrintModel { get; set; } = "PRINT";

        [JsonProperty("printTradeNo")]
        public string PrintTradeNo { get; set; }

        [JsonProperty("printType")]
        public int PrintType { get; set; } = 1;

        [JsonProperty("settleTime")]
        public string SettleTime { get; set; }

        /// <summary>
        /// Because this is nullable, a caller can set null, and Newtonsoft then writes money as
        /// null unless its null-handling settings skip the field.
        /// </summary>
        [JsonProperty("money")]
        public int? Money { get; set; } = 0;
        
        [JsonProperty("payType")]
        public string PayType { get; set; }

        [JsonProperty("payStatusEnum")]
        /// <summary>
        /// SUCCESS
        /// </summary>
        public string PayStatusEnum { get; set; }

        [JsonProperty("expressBroadcast")]
        public string ExpressBroadcast { get; set; }
        
    }
}
