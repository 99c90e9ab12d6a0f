using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Order.Main.Http
{
    /// <summary>
    /// Data stays a raw JToken for each caller to convert. If the JSON has no "message", Message
    /// keeps its fallback text; an explicit null replaces it.
    /// </summary>
    public class ApiResponse
    {
        /// <summary>
        /// 是否成功
        /// </summary>
        [JsonProperty("success")]
        public bool Success { get; set; }
        [JsonProperty("message")]
        /// <summary>
        /// 异常信息
        /// </summary>
        public string Message { get; set; } = "系统异常";
        /// <summary>
        /// 响应数据
        /// </summary>
        [JsonProperty("data")]
        public JToken Data { get; set; }
        /// <summary>
        /// 追踪号
        /// </summary>
        [JsonProperty("trace_no")]
        public string TraceNo { get; set; }
        /// <summary>
        /// 秘钥
        /// </summary>
        [JsonProperty("key_sign")]
        public string KeySign { get; set; }
    }
}
