using System;
using Newtonsoft.Json;

namespace Cashier.Infrastructure.Http.Request
{
    /// <summary>
    /// SaaS响应数据
    /// 所有响应统一转为该对象，解析处理完其中信息后在往后传
    /// 对应SaasResponseBase
    /// 并将json数据中的msg解析为ReturnMsg,ReturnMsg优先级大于Msg
    /// </summary>
    [Serializable]
    public class ResponseBase
    {
        /// <summary>
        /// 请求是否成功
        /// 该值需要在调用返回后自行设置
        /// 此前此值仅Saas和联调sdk接口返回对象中有，为了统一，提到基类
        /// </summary>
        [JsonIgnore]
        public bool Success { get; set; }
        /// <summary>
        /// 返回的消息
        /// </summary>
        public string ReturnMsg { get; set; }
    }
    /// <summary>
    /// 联迪sdk相应数据
    /// </summary>
    public class LcResponseBase : ResponseBase
    {
        /// <summary>
        /// 返回码, 00：通讯正常; 99:通讯异常，解析通讯异常原因请查看return_msg
        /// </summary>
        [JsonProperty("return_code")]
        public string ReturnCode { get; set; }

        /// <summary>
        /// 返回的消息
        /// </summary>
        [JsonProperty("return_msg")]
        public new string ReturnMsg { get; set; }

        /// <summary>
        /// 业务响应码, 010000:操作成功;020006:操作成功;020096:操作成功;020007:操作成功
        /// </summary>
        [JsonProperty("result_code")]
        public string ResultCode { get; set; }

        /// <summary>
        /// 操作流水号
        /// </summary>
        [JsonProperty("trace_no")]
        public string TraceNo { get; set; }

        /// <summary>
        /// 业务数据验签, 业务数据验签失败会返回值为CHK
        /// </summary>
        [JsonProperty("key_sign")]
        public string KeySign { get; set; }

        /// <summary>
        /// 业务数据
        /// </summary>
        [JsonProperty("data")]
        public string Data { get; set; }
    }

    /// <summary>
    /// saas响应数据
    /// </summary>
    public class SaasResponseBase : ResponseBase
    {
        /// <summary>
        /// 404: 操作成功; 500: 操作异常，具体请查看msg
        /// </summary>
        [JsonProperty("code")] // 该项没有标签会自动匹配
        public string Code { get; set; }

        /// <summary> 默认返回消息 </summary>
        [JsonProperty("msg")]
        public new string ReturnMsg
        {
            // The property hides the base one with new, so a variable typed ResponseBase reads the
            // base value, not "msg".
            get
            {
                // An empty or whitespace "msg" falls back to the base ReturnMsg. For example, msg
                // " " with a base value of "网络异常" returns "网络异常".
                if (!string.IsNullOrWhiteSpace(this._returnMsg))
                {
                    return _returnMsg;
                }

                return base.ReturnMsg;
            }
            set
            {
                // Stored as given. Whitespace is kept, but the getter then ignores it.
                _returnMsg = value;
            }
        }

        private string _returnMsg;

        /// <summary>
        /// code "0" 为成功（见 LoginService.LoginRefreshJwt），读入后据此设置 Success
        /// </summary>
        [System.Runtime.Serialization.OnDeserialized]
        private void OnDeserialized(System.Runtime.Serialization.StreamingContext context) => Success = Code == "0";
    }

    /// <summary>
    /// saas响应数据
    /// </summary>
    public class SaasResponseBase<T> : SaasResponseBase
    {
        /// <summary>
        /// 返回数据
        /// </summary>
        [JsonProperty("data")] // 该项没有标签会自动匹配
        public T Data { get; set; }
    }

    /// <summary>
    /// total响应数据
    /// </summary>
    public class DistributedResponseBase<T> : DistributedResponseBase
    {
        /// <summary>
        /// 返回数据
        /// </summary>
        [JsonProperty("data")] // 该项没有标签会自动匹配
        public T Data { get; set; }
    }

    /// <summary>
    /// total响应数据
    /// </summary>
    public class DistributedResponseBase : SaasResponseBase
    {
        /// <summary>
        /// 返回验签结果: 00:通讯正常，且业务验签通过、99:通讯异常
        /// </summary>
        [JsonProperty("key_sign")]
        public string KeySign { get; set; }

        /// <summary>
        /// 错误码为空成功。
        /// </summary>
        [JsonProperty("message")]
        public string Message { get; set; }

        /// <summary>
        /// 追踪码
        /// </summary>
        [JsonProperty("trace_no")]
        public string TraceNo { get; set; }

        /// <summary>
        /// 是否请求成功
        /// </summary>
        [JsonProperty("success")] // 该项没有标签会自动匹配
        public new bool Success { get; set; }
    }

    /// <summary>
    /// saas响应数据
    /// </summary>
    public class SaasProductResponseBase : ResponseBase
    {
        /// <summary>
        /// 404: 操作成功; 500: 操作异常，具体请查看msg
        /// </summary>
        public string error_code { get; set; }

        /// <summary>
        /// 验签结果，需验签不同返回不同
        /// </summary>
        public string key_sign { get; set; }

        /// <summary>
        /// 错误码为空成功。
        /// </summary>
        public string message { get; set; }

        /// <summary>
        /// 操作成功（true，false）
        /// </summary>
        [JsonProperty("success")] // 该项没有标签会自动匹配
        public new bool Success { get; set; }

        /// <summary>
        /// 返回数据
        /// </summary>
        public string trace_no { get; set; }
    }

    /// <summary>
    /// saas响应数据
    /// </summary>
    public class SaasProductResponseBase<T> : SaasProductResponseBase
    {
        /// <summary>
        /// 返回的业务数据对象
        /// </summary>
        /// <returns></returns>
        [JsonIgnore]
        public T ReturnData { get; set; }

        /// <summary>
        /// 返回的总数据
        /// </summary>
        /// <returns></returns>
        public string data { get; set; }
    }


}
