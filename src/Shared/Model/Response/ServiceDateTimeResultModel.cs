using Newtonsoft.Json;

namespace Shared.Model.Response
{
    /// <summary>
    /// Plain reply type, not an ApiResponse, so there is no ActualData conversion. All times are
    /// strings; parse them with the exact format noted on each.
    /// </summary>
    public class ServiceDateTimeResultModel
    {
        /// <summary>
        /// 结果代码
        /// </summary>
        public string result_code { get; set; }
        /// <summary>
        /// 返回代码
        /// </summary>
        public string return_code { get; set; }
        /// <summary>
        /// 当前时间yyyyMMdd 格式
        /// </summary>
        public string currenttime1 { get; set; }
        /// <summary>
        /// 当前时间yyyy-MM-dd HH:mm:ss 格式 
        /// </summary>
        public string currenttime2 { get; set; }
        /// <summary>
        /// 当前时间HH:mm:ss 格式
        /// </summary>
        public string currenttime3 { get; set; }
        /// <summary>
        /// 返回结果描述
        /// </summary>
        public string return_msg { get; set; }
        /// <summary>
        /// 交易流水号 唯一值
        /// </summary>
        public string trace_no { get; set; }
        /// <summary>
        /// md5加密串
        /// </summary>
        public string key_sign { get; set; }
    }
}
