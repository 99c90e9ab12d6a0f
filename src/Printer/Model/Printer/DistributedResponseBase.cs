/*
 * A generic JSON envelope for service responses, holding a success flag, a payload typed by T, and
 * the key_sign and trace_no strings.
 */
using Newtonsoft.Json;

namespace Printer.Model.Printer
{
    public class DistributedResponseBase<T>
    {
        [JsonProperty("success")]
        public bool Success { get; set; }

        [JsonProperty("data")]
        public T Data { get; set; }

        [JsonProperty("key_sign")]
        public string KeySign { get; set; }

        [JsonProperty("trace_no")]
        public string TraceNo { get; set; }
    }
}
