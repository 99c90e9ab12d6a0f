/*
 * Shared base for the HTTP helpers. It provides timeout constants, the app-identity headers added
 * to requests, log truncation, URL joining, request ids, and send/response/error logging. Its
 * static BeforeSend and UnauthorizedCallback delegates are process-wide hooks: the first is called
 * before a request is sent, and the second is called when a logged WebException carries a 401
 * response.
 */
using System;
using System.Net;
using System.IO;

using NLog;
using Cashier.Common.Config;
using Cashier.Common.Share;

#pragma warning disable CS1591

namespace Cashier.Infrastructure.Http
{
    /// <summary>
    /// Http方式请求URL基类
    /// </summary>
    [Obsolete("改为SaoBeiHttpRequest", false)]
    public class HttpRequestUtilBase
    {
        private static readonly Logger _logger = LogManager.GetCurrentClassLogger();

        #region 常量
        /// <summary>
        /// Header names used by AddAppInfoToHeader to carry PosInfo values on each request.
        /// </summary>
        private const string HeaderAppSign = "X-AppSign";
        private const string HeaderAppVersion = "X-AppVersion";
        private const string HeaderAppVersionCode = "X-AppVersionCode";
        private const string HeaderDeviceId = "X-DeviceId";
        private const string HeaderDeviceType = "X-DeviceType";
        /// <summary>
        /// UserAgent 请求头
        /// </summary>
        public const string HeaderUserAgent = "User-Agent";
        /// <summary>
        /// 默认请求超时时间
        /// </summary>
        public const int DefaultHttpTimeoutMs = 15000;
        /// <summary>
        /// 默认读写超时时间
        /// </summary>
        public const int DefaultReadWriteTimeoutMs = 30 * 1000;
        /// <summary>
        /// 默认http请求超时
        /// </summary>
        public const int DefaultApiTimeoutSeconds = 15;
        /// <summary>
        /// 文件类默认上传下载超时
        /// </summary>
        public const int DefaultFileReadWriteTimeoutMs = 5 * 60 * 1000;
        /// <summary>
        /// 使用默认超时时间
        /// </summary>
        public const int UseDefaultTimeout = -1;
        #endregion

        #region 事件

        /// <summary>
        /// 发送请求前调用, 第一个参数是url, 第二个是body, 可以修改为合法域名后合法请求, 请禁止长时间阻塞
        /// </summary>
        public static Action<string, string> BeforeSend;

        /// <summary>
        /// 未认证授权回调
        /// </summary>
        public static Action<string> UnauthorizedCallback;
        #endregion 事件

        #region 静态方法
        /// <summary>
        /// 给请求头添加app版本信息
        /// </summary>
        /// <param name="request"></param>
        protected static void AddAppInfoToHeader(HttpWebRequest request)
        {
            // Headers.Add appends values, so these five app headers are added once per request.
            request.Headers.Add(HeaderAppSign, PosInfo.AppSign);
            request.Headers.Add(HeaderAppVersion, PosInfo.AppVersion);
            request.Headers.Add(HeaderAppVersionCode, PosInfo.AppVersionCode.ToString());
            request.Headers.Add(HeaderDeviceId, PosInfo.DeviceId);
            request.Headers.Add(HeaderDeviceType, PosInfo.DeviceType.ToString());
        }

        /// <summary>
        /// 截取日志不超过一定大小
        /// </summary>
        /// <param name="original"></param>
        /// <returns></returns>
        protected static string CutLog(string original)
        {
            if (original == null)
            {
                return null;
            }

            // A limit of zero or less turns truncation off. For example, with a limit of 1000, a
            // 1500-character text keeps its first 1000 characters followed by the truncation
            // marker.
            if (ApplicationConfig.MaxHttpLogSize <= 0 || original.Length <= ApplicationConfig.MaxHttpLogSize)
            {
                return original;
            }
            
            // 截取一段
            return original.Substring(0, ApplicationConfig.MaxHttpLogSize) + "...(后面已截断)";
        }

        /// <summary>
        /// 创建总请求网址
        /// </summary>
        /// <param name="baseUrl"></param>
        /// <param name="path"></param>
        /// <returns></returns>
        public static string BuildUrl(string baseUrl, string path)
        {
            string url = (baseUrl ?? "").TrimEnd('/');
            // A null or whitespace path leaves the trimmed base URL as the result.
            if (path.IsNotNullAndWhiteSpace())
            {
                url += "/" + path.TrimStart('/');
            }

            return url;
        }
        #endregion

        #region 方法
        /// <summary>
        /// 生成请求码
        /// </summary>
        /// <returns></returns>
        protected static string GenerateRequestId()
        {
            // The "N" format gives 32 hex digits with no hyphens; the id ties the send, response
            // and error log lines together.
            return Guid.NewGuid().ToString("N");
        }

        /// <summary>
        /// 某些域名要输出日志
        /// </summary>
        /// <param name="url"></param>
        /// <returns></returns>
        protected static bool ShouldLog(string url)
        {
            // 现在改为全部
            return true;
        }

        protected static void LogSend(string requestId, string httpMethod, string url, string body)
        {
            if (ShouldLog(url))
            {
                // Bodies longer than MaxHttpLogSize are truncated by CutLog before being logged.
                _logger.Info($"发送http请求[{requestId}]：{httpMethod} {url}，参数：{CutLog(body)}");
            }
        }

        protected static void LogResponse(string requestId, string url, string responseData, long milliseconds)
        {
            if (ShouldLog(url))
            {
                _logger.Info($"收到http请求[{requestId}]响应，耗时：{milliseconds}ms，返回内容：{CutLog(responseData)}");
            }
        }

        protected static void LogWebError(string requestId, string url, WebException ex)
        {
            if (ShouldLog(url))
            {
                string response = null;
            
                // Prefers the server's error body, then the inner exception's message, and falls
                // back to ex.Message when neither gives text.
                if (ex.Response != null)
                {
                    response = new StreamReader(ex.Response.GetResponseStream()).ReadToEnd();
                } else if (ex.InnerException != null)
                {
                    response = ex.InnerException.Message;
                }

                if (string.IsNullOrEmpty(response))
                {
                    response = ex.Message;
                }
                _logger.Warn($"http请求[{requestId}]遇到网络错误，错误类型：{ex.Status}，响应内容：{response}");
            }

            // 如果是授权错误，则不能记录操作
            if (ex.Response == null || (HttpWebResponse)ex.Response == null)
            {
                return;
            }
            
            // Only an error that carries an HTTP response can reach this point, and only status
            // 401 raises UnauthorizedCallback.
            HttpStatusCode statusCode = ((HttpWebResponse)ex.Response).StatusCode;
            if (statusCode == HttpStatusCode.Unauthorized)
            {
                UnauthorizedCallback?.Invoke("登录超时");
            }
        }
        #endregion 方法
    }

        
}
