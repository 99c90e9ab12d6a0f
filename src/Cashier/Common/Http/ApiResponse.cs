using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
namespace Cashier.Common.Http
{
    /// <summary>
    /// 请求响应
    /// </summary>
    public class ApiResponse
    {
        /// <summary>
        /// 数据
        /// </summary>
        [JsonProperty("data")]
        public JToken Data { get; set; }

        /// <summary>
        /// 返回结果签名
        /// </summary>
        [JsonProperty("key_sign")]
        public string? KeySign { get; set; }

        /// <summary>
        /// 请求是否成功
        /// </summary>
        [JsonProperty("success")]
        public bool Success { get; set; }

        /// <summary>
        /// 请求信息
        /// </summary>
        [JsonProperty("msg")]
        public string? Msg { get; set; }
        /// <summary>
        /// 请求错误码
        /// </summary>
        [JsonProperty("code")]
        public string? Code { get; set; }

        /// <summary>
        /// 请求ID
        /// </summary>
        [JsonProperty("trace_no")]
        public string? TraceNo { get; set; }

        /// <summary>
        /// 错误信息
        /// </summary>
        [JsonProperty("message")]
        public string Message { get; set; } = "系统异常";

    }
}
