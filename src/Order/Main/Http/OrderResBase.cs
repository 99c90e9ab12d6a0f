/*
 * Defines the JSON envelopes for order service replies. The base carries code, success flag,
 * message and trace number. The generic subclass deserializes data straight into T, and the third
 * variant keeps data as a raw string.
 */
using Newtonsoft.Json;

namespace Order.Main.Http
{

    public class OrderResBase
    {
        /// <summary>
        /// 错误代码 有时
        /// </summary>
        [JsonProperty("code")]
        public string Code { get; set; }
        /// <summary>
        /// 响应结果
        /// </summary>
        [JsonProperty("success")]
        public bool Success { get; set; }
        /// <summary>
        /// 响应消息
        /// </summary>
        [JsonProperty("message")]
        public string Message { get; set; }
        /// <summary>
        /// 响应追踪码
        /// </summary>
        [JsonProperty("trace_no")]
        public string trace_no { get; set; }
    }

    public class OrderResBase<T> : OrderResBase
    {
        /// <summary>
        /// 业务数据
        /// </summary>
        [JsonProperty("data")]
        public T Data { get; set; }
    }

    public class OrderResponseBase<T> : OrderResBase
    {
        /// <summary>
        /// Excluded from serialization, so it holds a value the caller parses from the raw data
        /// string.
        /// </summary>
        [JsonIgnore]
        public T ReturnData { get; set; }
        public string data { get; set; }
    }
}
