/*
 * Sends HTTP requests through HttpWebRequest. Get, GetRedirectUrl, Post and PostJson all funnel
 * into SendRequest, which builds the URL, writes an optional body and returns either the response
 * text or the final redirected address. HttpUploadFile (a multipart upload) and HttpPostMiveDor (a
 * JSON POST of a dictionary) are separate paths. Each path takes a request id from
 * GenerateRequestId and logs the send, the response and any WebException through the base class,
 * which also raises UnauthorizedCallback on a 401. SendRequest and HttpPostMiveDor store the last
 * status code per thread, and the two separate paths return "" without any network call when
 * GlobalData reports offline.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;
using Cashier.Common;
using NLog;
using System.Security.Cryptography.X509Certificates;
using Cashier.Common.Config;
using Cashier.Common.Model;
using Cashier.Common.Share;
using Cashier.Common.Global;
using Cashier.Common.Enums;
using System.Diagnostics;
using System.Net.Security;
using System.Reflection;

#pragma warning disable CS1591

namespace Cashier.Infrastructure.Http
{
    /// <summary>
    /// Http网络请求工具类, 已过时, 改为SaoBeiHttpRequest
    /// </summary>
    /// <remarks>
    /// 类本来是归属Cashier.Component.Http下, 
    /// 但Http层引用关系数据库会产生循环引用问题, 且同步日志不属于Http层单元, 故移植到Infrastructure层
    /// </remarks>
    public partial class HttpRequestUtil : HttpRequestUtilBase
    {
        private static readonly Logger _logger = LogManager.GetCurrentClassLogger();

        #region 常量

        /// <summary>
        /// get
        /// </summary>
        public const string HTTP_METHOD_GET = "GET";
        /// <summary>
        /// post
        /// </summary>
        public const string HTTP_METHOD_POST = "POST";

        /// <summary>
        /// Set as the User-Agent only by SendRequest; the upload and HttpPostMiveDor paths leave it
        /// unset.
        /// </summary>
        private static readonly string DefaultUserAgent =
            "Mozilla/4.0 (compatible; MSIE 6.0; Windows NT 5.2; SV1; .NET CLR 1.1.4322; .NET CLR 2.0.50727)";

        /// <summary>
        /// content-type json类型
        /// </summary>
        private const string ContentTypeJson = "application/json;charset=UTF-8";

        /// <summary>
        /// Used by SendRequest when it sends a body and the caller passed no content type, as Post
        /// does by default.
        /// </summary>
        private const string ContentTypeFormUrlEncoded = "application/x-www-form-urlencoded";

        #endregion

        #region 属性
        /// <summary>
        /// 最后一次http请求的响应状态码
        /// </summary>
        [ThreadStatic]
        private static HttpStatusCode _lastHttpStatusCode;

        private static readonly ConcurrentDictionary<string, object> _downloading = new ConcurrentDictionary<string, object>();
        #endregion

        #region get请求

        /// <summary>
        ///     get请求
        /// </summary>
        /// <param name="url">请求地址</param>
        /// <param name="parameters">参数列表，多个参数使用&连接，但是不要以&开始</param>
        /// <param name="httpHeaders"></param>
        /// <param name="timeout"></param>
        /// <returns></returns>
        public static string Get(string url, IDictionary<string, string> parameters = null, IDictionary<string, string> httpHeaders = null, int timeout = DefaultApiTimeoutSeconds)
        {
            // The same seconds value becomes both the request timeout and the read/write timeout,
            // so read/write is timeout*1000 rather than the 30 s default. TLS 1.2 is assigned to
            // the process-wide ServicePointManager.
            var result = SendRequest(HTTP_METHOD_GET, url, parameters, null, null, httpHeaders, false, timeout, timeout, null, null,
                SecurityProtocolType.Tls12);
            return result;
        }

        /// <summary>
        ///     get请求
        /// </summary>
        /// <param name="url">请求地址</param>
        /// <param name="parameters">参数列表，多个参数使用&连接，但是不要以&开始</param>
        /// <returns></returns>
        public static string GetRedirectUrl(string url, IDictionary<string, string> parameters = null)
        {
            // Passes returnRedirectUrl=true, so the result is the address the response finally
            // came from, not the body.
            var result = SendRequest(HTTP_METHOD_GET, url, parameters, null, null, null, true, DefaultApiTimeoutSeconds, DefaultApiTimeoutSeconds, null, null,
                SecurityProtocolType.Tls12);
            return result;
        }

        #endregion get请求

        #region post请求

        /// <summary>
        ///     普通post提交
        /// </summary>
        /// <param name="url">地址</param>
        /// <param name="body">body参数， key=value&key1=val1方式</param>
        /// <param name="contentType">请求内容类型, 默认为application/x-www-form-urlencoded</param>
        /// <returns></returns>
        public static string Post(string url, string body, string contentType = null)
        {
            // A null contentType makes SendRequest fall back to application/x-www-form-urlencoded;
            // a string body is sent unchanged.
            var result = SendRequest(HTTP_METHOD_POST, url, null, body, contentType, null, false, DefaultApiTimeoutSeconds, DefaultApiTimeoutSeconds, null, null,
                SecurityProtocolType.Tls12);
            return result;
        }

        /// <summary>
        ///     post传输为json
        /// </summary>
        /// <param name="url">地址</param>
        /// <param name="body">body参数</param>
        /// <param name="httpHeaders"></param>
        /// <param name="httpsCertificateFile"></param>
        /// <param name="httpsCertPassword"></param>
        /// <param name="securityProtocol"></param>
        /// <param name="timeout"></param>
        /// <returns></returns>
        public static string PostJson(string url, object body, IDictionary<string, string> httpHeaders = null,
            string httpsCertificateFile = null, string httpsCertPassword = null,
            SecurityProtocolType securityProtocol = SecurityProtocolType.SystemDefault,
            int timeout = DefaultApiTimeoutSeconds)
        {
            // With the default SystemDefault the global security protocol is left as it is. A
            // non-string body is serialized to JSON inside SendRequest.
            return SendRequest(HTTP_METHOD_POST, url, null, body,
                ContentTypeJson, httpHeaders, false, timeout, timeout, httpsCertificateFile, httpsCertPassword, securityProtocol);
        }
        #endregion post请求

        /// <summary>
        /// 发送http请求
        /// </summary>
        /// <param name="httpMethod">GET或POST</param>
        /// <param name="url">地址</param>
        /// <param name="parameters">追加到url上的参数</param>
        /// <param name="body">请求内容，字符串原样发送，其他对象序列化为json；GET时不发送</param>
        /// <param name="contentType">为空时为application/x-www-form-urlencoded</param>
        /// <param name="httpHeaders">附加请求头</param>
        /// <param name="returnRedirectUrl">为true时返回重定向后的地址而不是响应内容</param>
        /// <param name="httpTimeoutInSeconds">请求超时秒数，UseDefaultTimeout为默认值</param>
        /// <param name="readWriteTimeoutInSeconds">读写超时秒数，UseDefaultTimeout为默认值</param>
        /// <param name="httpsCertificateFile">客户端证书文件</param>
        /// <param name="httpsCertPassword">客户端证书密码</param>
        /// <param name="securityProtocol">SystemDefault时不改变当前协议</param>
        /// <returns>响应内容</returns>
        public static string SendRequest(string httpMethod, string url, IDictionary<string, string> parameters, object body,
            string contentType, IDictionary<string, string> httpHeaders, bool returnRedirectUrl,
            int httpTimeoutInSeconds = UseDefaultTimeout, int readWriteTimeoutInSeconds = UseDefaultTimeout,
            string httpsCertificateFile = null, string httpsCertPassword = null,
            SecurityProtocolType securityProtocol = SecurityProtocolType.SystemDefault)
        {
            if (parameters != null && parameters.Count > 0)
            {
                url += (url.Contains("?") ? "&" : "?") + parameters.ToHttpKeyValueString();
            }
            // A null body stays null and a string body is used as is; any other object is
            // serialized to JSON. A null content also means no body is written later.
            string content = body == null ? null : body as string ?? Newtonsoft.Json.JsonConvert.SerializeObject(body);
            // Raised before the request is created, with the URL that already has its query
            // string, so a handler sees what will be sent.
            BeforeSend?.Invoke(url, content);

            string requestId = GenerateRequestId();
            try
            {
                // ServicePointManager.SecurityProtocol is static, so a non-default value here also
                // applies to every later request in the process.
                if (securityProtocol != SecurityProtocolType.SystemDefault)
                {
                    ServicePointManager.SecurityProtocol = securityProtocol;
                }
                var request = (HttpWebRequest)WebRequest.Create(url);
                // The URL logged and passed to LogResponse and LogWebError is the value
                // UrlHelper.SetRequestUrl returns, not the caller's string.
                url = UrlHelper.SetRequestUrl(ref request, url);
                LogSend(requestId, httpMethod, url, content);
                // Started after request creation and logging, so the measured time covers
                // configuration, send and response reading.
                var sw = Stopwatch.StartNew();

                request.Method = httpMethod;
                request.UserAgent = DefaultUserAgent;
                // -1 (UseDefaultTimeout) selects the millisecond defaults; any other value is
                // seconds. For example, 15 becomes 15000 ms and -1 becomes DefaultHttpTimeoutMs.
                request.Timeout = httpTimeoutInSeconds == UseDefaultTimeout ? DefaultHttpTimeoutMs : httpTimeoutInSeconds * 1000;
                request.ReadWriteTimeout = readWriteTimeoutInSeconds == UseDefaultTimeout ? DefaultReadWriteTimeoutMs : readWriteTimeoutInSeconds * 1000;
                // App headers are added before the caller's headers. The indexer assignment below
                // replaces an existing value, so a caller header with the same name overrides
                // them.
                AddAppInfoToHeader(request);
                if (httpHeaders != null)
                {
                    foreach (var header in httpHeaders)
                    {
                        request.Headers[header.Key] = header.Value;
                    }
                }
                // The client certificate and the validation callback are set only together, and
                // only when a certificate file path is given.
                if (!string.IsNullOrEmpty(httpsCertificateFile))
                {
                    request.ClientCertificates.Add(new X509Certificate2(httpsCertificateFile, httpsCertPassword));
                    request.ServerCertificateValidationCallback = CheckValidationResult;
                }
                // Nothing is written for GET (matched case-insensitively) or for a null content,
                // even if a content type was given.
                if (!IsGet(httpMethod) && content != null)
                {
                    request.ContentType = contentType ?? ContentTypeFormUrlEncoded;
                    byte[] bytes = Encoding.UTF8.GetBytes(content);
                    // ContentLength is the UTF-8 byte count, not the character count. For example,
                    // one Chinese character counts as 3 bytes.
                    request.ContentLength = bytes.Length;
                    using (var stream = request.GetRequestStream())
                    {
                        stream.Write(bytes, 0, bytes.Length);
                    }
                }

                // HttpWebRequest throws WebException for error status codes, so the catch below
                // handles responses such as 401 rather than this block.
                using (var response = (HttpWebResponse)request.GetResponse())
                {
                    // Only updated on success; a WebException leaves the previous value for this
                    // thread.
                    _lastHttpStatusCode = response.StatusCode;
                    string result;
                    if (returnRedirectUrl)
                    {
                        // ResponseUri is the address after any automatic redirects the request
                        // followed.
                        result = response.ResponseUri.ToString();
                    }
                    else
                    {
                        using (var reader = new StreamReader(response.GetResponseStream(), Encoding.UTF8))
                        {
                            result = reader.ReadToEnd();
                        }
                    }
                    sw.Stop();
                    LogResponse(requestId, url, result, sw.ElapsedMilliseconds);
                    return result;
                }
            }
            catch (WebException ex)
            {
                // Logs, and may raise UnauthorizedCallback, then rethrows so callers still see the
                // failure. Exceptions other than WebException, such as a certificate file error,
                // are not logged here.
                LogWebError(requestId, url, ex);
                throw;
            }
        }

        private static bool IsGet(string httpMethod)
        {
            // Case-insensitive, so "get" and "Get" also suppress the body.
            return string.Equals(httpMethod, HTTP_METHOD_GET, StringComparison.OrdinalIgnoreCase);
        }

        #region 工具方法
        /// <summary>
        /// 获取最后一次http请求的响应状态码
        /// </summary>
        /// <returns></returns>
        public static HttpStatusCode GetLastHttpStatusCode()
        {
            // Because the field is ThreadStatic, this returns the code from the last successful
            // call on the calling thread, or 0 if that thread has made none.
            return _lastHttpStatusCode;
        }

        /// <summary>
        /// 构建uri
        /// </summary>
        /// <param name="url"></param>
        /// <returns></returns>
        /// <remarks>
        /// 目前只要构造HttpWebRequest时, URL执行构造Uri, 就会遇到'%3fd'被自动转为'%3fD'导致构造uri失败
        /// 但URL是init v2/index.html?device=4215342idhdfs6&cache%3d%%3fd 这种带%3fd的, 且Url无法控制只哪个内部类产生
        /// 故先用以下低级方法构造Uri, Uri构造成功后, 以后再执行构造Uri就不会出问题
        /// </remarks>
        private static Uri BuildUri(string url)
        {
            try
            {
                // Parsing the URL once first; if it is malformed the exception goes to the catch,
                // which returns null.
                new Uri(url);
                
                // 以存在的才取配置
                var syntaxMethod =
                    typeof(UriParser).GetMethod("GetSyntax", BindingFlags.Static | BindingFlags.NonPublic);
                // Reads UriParser's non-public GetSyntax method and m_Flags field through
                // reflection. If either is not found, no flags are changed and the URL is simply
                // parsed again below.
                var flags =
                    typeof(UriParser).GetField("m_Flags", BindingFlags.Instance | BindingFlags.NonPublic);
                if (syntaxMethod != null && flags != null)
                {
                    foreach (string scheme in new[] { "http", "https" })
                    {
                        // The parsers returned for http and https are shared, so clearing the flag
                        // changes how every later Uri with these schemes is parsed in the process.
                        UriParser parser = (UriParser)syntaxMethod.Invoke(null, new object[] { scheme });
                        if (parser != null)
                        {
                            int flagsValue = (int)flags.GetValue(parser);
                            //移除Path转码时将‘%3f’转成大写的标志： 0x1000000
                            if ((flagsValue & 0x1000000) != 0)
                                flags.SetValue(parser, flagsValue & ~0x1000000);
                        }
                    }
                }
                // Parsed again after the flag change so that the returned Uri reflects the
                // adjusted parser.
                return new Uri(url);
            }
            catch (Exception)
            {
                // Any exception, including one from reflection, is logged with the URL, and null
                // is returned instead of throwing.
                _logger.Error("下载文件地址错误：" + url);
                return null;
            }
        }

        /// <summary>
        /// https 网站证书校验
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="certificate"></param>
        /// <param name="chain"></param>
        /// <param name="errors"></param>
        /// <returns></returns>
        private static bool CheckValidationResult(object sender, X509Certificate certificate, X509Chain chain, SslPolicyErrors errors)
        {
            // Accepts the server certificate only when there are no SSL policy errors. It is
            // installed only when a client certificate is used.
            return errors == SslPolicyErrors.None;
        }

        #endregion 工具方法

        #region 文件上传

        /// <summary>
        /// 上传文件
        /// </summary>
        /// <param name="url"></param>
        /// <param name="path"></param>
        /// <param name="token"></param>
        /// <returns></returns>
        public static string HttpUploadFile(string url, string path, string token)
        {
            // Returns an empty string without sending or logging anything when offline.
            if (!GlobalData.Instance.IsOnline)
            {
                return "";
            }
            // 请求码
            string requestId = GenerateRequestId();
            try
            {
                // ReSharper disable once AssignNullToNotNullAttribute
                HttpWebRequest myRequest = (WebRequest.Create(url) as HttpWebRequest);
                url = UrlHelper.SetRequestUrl(ref myRequest, url);
                
                LogSend(requestId, HTTP_METHOD_POST, url, null);
                Stopwatch sw = new Stopwatch();
                sw.Start();
                // Uses the 5-minute file read/write timeout. The overall Timeout is not set here.
                myRequest.ReadWriteTimeout = DefaultFileReadWriteTimeoutMs;
                CookieContainer cookieContainer = new CookieContainer();
                myRequest.CookieContainer = cookieContainer;
                myRequest.AllowAutoRedirect = true;
                myRequest.Method = HTTP_METHOD_POST;
                // The boundary is the current tick count in hex, so it changes with each call.
                string boundary = DateTime.Now.Ticks.ToString("X"); // 随机分隔线
                myRequest.ContentType = "multipart/form-data;charset=utf-8;boundary=" + boundary;
                byte[] beginBoundary = System.Text.Encoding.UTF8.GetBytes("\r\n--" + boundary + "\r\n");
                byte[] endBoundary = System.Text.Encoding.UTF8.GetBytes("\r\n--" + boundary + "--\r\n");

                //请求头部信息 
                int pFilenamePos = path.LastIndexOf("\\");
                string fileName = path.Substring(pFilenamePos + 1);
                StringBuilder sbHeader = new StringBuilder(string.Format("Content-Disposition:form-data;name=\"multipartFile\";filename=\"{0}\"\r\nContent-Type:application/octet-stream\r\n\r\n", fileName));
                byte[] postHeader = System.Text.Encoding.UTF8.GetBytes(sbHeader.ToString());
                //POST交易密码
                myRequest.Headers.Add("Authorization", token);
                FileStream fs = new FileStream(path, FileMode.Open, FileAccess.Read);
                // The whole file is read into memory before the request stream is opened. A
                // missing file throws an IOException, which is not caught as a WebException.
                byte[] bArr = new byte[fs.Length];
                fs.Read(bArr, 0, bArr.Length);
                fs.Close();

                //POST与返回数据
                Stream reqStream = myRequest.GetRequestStream();
                // The order is required by multipart: opening boundary, part headers, file bytes,
                // then the closing boundary with its trailing "--".
                reqStream.Write(beginBoundary, 0, beginBoundary.Length);
                reqStream.Write(postHeader, 0, postHeader.Length);
                reqStream.Write(bArr, 0, bArr.Length);
                reqStream.Write(endBoundary, 0, endBoundary.Length);
                reqStream.Close();

                var response = (myRequest.GetResponse() as HttpWebResponse);
                //获得响应流
                var responseStream = response.GetResponseStream();
                //转换为文本
                string responseString;
                using (response)
                using (StreamReader streamReader = new StreamReader(responseStream, Encoding.UTF8))
                {
                    responseString = streamReader.ReadToEnd();
                }
                sw.Stop();
                LogResponse(requestId, url, responseString, sw.ElapsedMilliseconds);
                return responseString;
            }
            catch (WebException ex)
            {
                LogWebError(requestId, url, ex);
                // Logs the failure and rethrows; _lastHttpStatusCode is not updated on this path.
                throw ex;
            }
        }

        #endregion

        /// <summary>
        /// post 消息体和签名放post中
        /// </summary>
        /// <param name="url"></param>
        /// <param name="dic"></param>
        /// <returns></returns>
        public static string HttpPostMiveDor(string url, Dictionary<string, string> dic)
        {
            // Returns "" when offline, before any timing record is made.
            if (!GlobalData.Instance.IsOnline)
            {
                return "";
            }

            string result = string.Empty;
            HttpWebRequest httpWebRequestMiveDor = null;
            // 用于统计网络情况
            var sw = new Stopwatch();
            // 请求参数
            var encodedString = "";
            // 请求码
            string requestId = GenerateRequestId();
            var request = new HttpRequestInfo();
            var startTime = DateTime.Now;
            HttpWebResponse response = null;
            Stream responseStream = null;
            // Stays true unless every step through reading the response succeeds, and becomes the
            // AccessErr flag in the record written in finally.
            var logError = true; // 如果中断是否按异常记录
            try
            {
                sw.Start();
                // The dictionary is sent as a JSON object of its keys and values.
                encodedString = Newtonsoft.Json.JsonConvert.SerializeObject(dic);
                
                httpWebRequestMiveDor = (HttpWebRequest)WebRequest.Create(url);
                url = UrlHelper.SetRequestUrl(ref httpWebRequestMiveDor, url);
                
                LogSend(requestId, HTTP_METHOD_POST, url, encodedString);
                httpWebRequestMiveDor.Method = HTTP_METHOD_POST;
                // Both timeouts use DefaultHttpTimeoutMs (15000 ms), so read/write gets 15 s
                // instead of the 30 s default.
                httpWebRequestMiveDor.ReadWriteTimeout = DefaultHttpTimeoutMs;
                httpWebRequestMiveDor.Timeout = DefaultHttpTimeoutMs;
                httpWebRequestMiveDor.ContentType = "application/json";

                byte[] bytes = Encoding.UTF8.GetBytes(encodedString);
                httpWebRequestMiveDor.ContentLength = bytes.Length;
                using (var stream = httpWebRequestMiveDor.GetRequestStream())
                {
                    stream.Write(bytes, 0, bytes.Length);
                    stream.Close();
                }

                response = httpWebRequestMiveDor.GetResponse() as HttpWebResponse;
                responseStream = response.GetResponseStream();

                using (StreamReader sr = new StreamReader(responseStream, Encoding.UTF8))
                {
                    result = sr.ReadToEnd();
                }

                // Set only after the body has been read successfully.
                _lastHttpStatusCode = response.StatusCode;
                responseStream.Close();

                sw.Stop();
                logError = false;
                
                LogResponse(requestId, url, result, sw.ElapsedMilliseconds);
            }
            catch (WebException ex)
            {
                LogWebError(requestId, url, ex);
                // Rethrows after logging; the finally block still records the attempt.
                throw ex;
            }
            finally
            {
                // On an exception the stopwatch is still running, so it is stopped here to get the
                // elapsed time.
                if (sw.IsRunning)
                {
                    sw.Stop();
                }

                // Domain holds the full URL, which is the rewritten one if SetRequestUrl ran and
                // otherwise the caller's URL.
                request.Domain = url;
                request.StartTime = startTime;
                request.TotalMs = sw.ElapsedMilliseconds;
                request.AccessErr = logError;
                // One record is added per call, whether it succeeded or failed.
                NetworkAccessCounter.Instance.AddRecord(request);
                httpWebRequestMiveDor = null;
            }

            return result;
        }
    }
}
