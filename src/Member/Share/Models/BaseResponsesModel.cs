/*
 * Generic reply envelope whose JSON keys Newtonsoft maps onto Success, TradeNo, Message and a Data
 * payload of type T.
 */
using Newtonsoft.Json;

namespace Member.Share.Models
{
    /// <summary>
    /// 会员-基础响应模型
    /// </summary>
    public class BaseResponsesModel<T>
    {
        [JsonProperty("success")]
        public bool Success { get; set; }

        [JsonProperty("trace_no")]
        public string TradeNo { get; set; }

        [JsonProperty("message")]
        public string Message { get; set; }

        [JsonProperty("data")]
        public T Data { get; set; }
    }
}
