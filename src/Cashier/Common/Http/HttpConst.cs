using System.Net;

namespace Cashier.Common.Http
{
    /// <summary>
    /// DefaultHttpTimeoutMs (15000 ms) and DefaultApiTimeoutSeconds (15) express the same span, so
    /// change them together. DefaultFileReadWriteTimeoutMs is 300000 ms, or five minutes.
    /// </summary>
    public class HttpConst
    {

        /// <summary>
        /// 客户端请求客户端连接限制
        /// </summary>
        public const int MaxConnectionLimit = 60;

        /// <summary>
        /// 服务器错误提示
        /// </summary>
        public const string ServerErrorMsg = "网络异常";

        /// <summary>
        /// 传输协议类型版本
        /// </summary>
        public const SecurityProtocolType SecurityProtocolTypeVer = SecurityProtocolType.Tls12;

        /// <summary>
        /// 请求超时时间
        /// </summary>
        public const int DefaultHttpTimeoutMs = 15 * 1000;

        /// <summary>
        /// HttpWebRequest的读写超时时间
        /// </summary>
        public const int DefaultReadWriteTimeoutMs = 30 * 1000;
        /// <summary>
        /// API请求超时时间（秒）
        /// </summary>
        public const int DefaultApiTimeoutSeconds = 15;

        /// <summary>
        /// 文件上下传超时时间
        /// </summary>
        public const int DefaultFileReadWriteTimeoutMs = 300 * 1000;



        /// <summary>
        /// 媒体类型
        /// </summary>
        public const string MediaType = "application/json";

        /// <summary>
        /// Token
        /// </summary>
        public const string KeyToken = "Authorization";
    }
}
