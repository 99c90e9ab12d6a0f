using Newtonsoft.Json;
using System;
using System.Collections.Generic;

namespace Order.Core.Response
{
    /// <summary>
    /// 订单模块响应基类
    /// </summary>
    public class OrderResBase
    {
        /// <summary>
        /// Http头
        /// </summary>
        [JsonIgnore]
        public Dictionary<string, IEnumerable<string>> HttpHeaders { get; set; }
        /// <summary>
        /// 消息状态码
        /// </summary>
        [JsonProperty("code")]
        public string Code { get; set; }
        /// <summary>
        /// 指示消息是否操作成功，并且不需要用户关注的表态。
        /// </summary>
        [JsonProperty("success")]
        public bool Success { get; set; }
        /// <summary>
        /// 返回成功或失败的信息
        /// </summary>
        [JsonProperty("message")]
        public string Message { get; set; }
        /// <summary>
        /// 链路追踪号（阿里链路追踪号）
        /// </summary>
        [JsonProperty("trace_no")]
        public string trace_no { get; set; }
    }

    /// <summary>
    /// 商品返回
    /// </summary>
    /// <typeparam name="T"></typeparam>
    public class ProductResBase<T> : OrderResBase
    {
        /// <summary>
        /// 数据项
        /// </summary>
        [JsonProperty("data")]
        public T Data { get; set; }
    }

    /// <summary>
    /// 商品库存类
    /// </summary>
    /// <typeparam name="T"></typeparam>
    public class ProductStockResBase<T> : OrderResBase
    {
        /// <summary>
        /// 数据项
        /// </summary>
        [JsonProperty("data")]
        public string Data { get; set; }

        /// <summary>
        /// Recomputed on every read: each access parses Data again and returns a new list, so edits
        /// made to a returned list are lost.
        /// </summary>
        [JsonIgnore]
        public List<T> DataList => ConvertList();

        /// <summary>
        /// 转换列表
        /// </summary>
        /// <returns></returns>
		public List<T> ConvertList()
        {
            // Only text whose first non-blank characters are "[{" is parsed; "[]", null, an object
            // or a plain string all give an empty list.
            if (!string.IsNullOrEmpty(Data) &&
                Data.TrimStart().StartsWith("[{"))
            {
                // Malformed JSON after that prefix still throws from the deserializer.
                return JsonConvert.DeserializeObject<List<T>>(Data);
            }
            // Never returns null, so callers can iterate without a check.
            return new List<T>();
        }
    }
}
