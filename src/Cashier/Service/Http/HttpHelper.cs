/*
 * Sends POST-style requests with HttpWebRequest and returns the raw response text. HttpWebApiPost
 * returns an empty string when offline. Otherwise it builds the request from PostRequestParameter
 * and writes the body, plain or gzip. It reads the reply, logs it and checks its code through
 * CheckResponse. In finally it records timing and success in NetworkAccessCounter.
 * PostChangeReturnType hands typed requests to HttpClientRequest instead.
 */
using Cashier.Common.Config;
using Cashier.Common.Global;
using Cashier.Common.Model;
using Cashier.Common.Share;
using Cashier.Infrastructure.ExceptionHandling;
using Cashier.Infrastructure.Http;
using Cashier.Infrastructure.IO.Compression;
using NLog;
using Newtonsoft.Json.Linq;
using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Text;

namespace Cashier.Service.Http
{
    /// <summary>
    /// Http请求
    /// </summary>
    public class HttpHelper : HttpRequestUtilBase
    {
        private static readonly NLog.Logger s_logger = NLog.LogManager.GetCurrentClassLogger();

        /// <summary>
        /// POST 已签名的 json，返回内容按 T 读取；无返回（离线或失败）时为 default(T)
        /// </summary>
        public static System.Threading.Tasks.Task<T> PostChangeReturnType<T>(string url, string json)
        {
            return HttpClientRequest.RequestAsync<T>(System.Net.Http.HttpMethod.Post, url, json);
        }

        /// <summary>
        /// HttpWebResquest方式请求
        /// </summary>
        /// <param name="parameter">参数</param>
        /// <param name="forceExceptionWhileFailed">服务器返回结果非200时是否抛出异常</param>
        /// <param name="gzip">是否压缩</param>
        public static string HttpWebApiPost(PostRequestParameter parameter, bool forceExceptionWhileFailed = true, bool gzip = false)
        {
            // This return sits before the try block, so an offline call sends nothing and adds no
            // NetworkAccessCounter record.
            if (!GlobalData.Instance.IsOnline)
            {
                //兼容断网测试
                return "";
            }

            var url = parameter.GetUrl;
            BeforeSend?.Invoke("POST", url);
            StreamWriter streamWriter = null;
            HttpWebResponse webResponse = null;

            string requestId = GenerateRequestId();
            var startTime = DateTime.Now;
            // accessErr is cleared only after the whole body has been read. Any failure before
            // that point is recorded as an access error.
            bool accessErr = true;
            Stopwatch watch = new Stopwatch();
            try
            {
                if (parameter == null)
                {
                    return string.Empty;
                }
                var request = (HttpWebRequest)WebRequest.Create(url);

                //http协议时增加http://前缀
                var rawUrl = url;
                // request is passed by ref and may be replaced here, so every request setting is
                // applied after this call. url takes the returned value for logging.
                url = UrlHelper.SetRequestUrl(ref request, rawUrl);
                request.Method = parameter.ReqMode;
                request.ContentType = parameter.ReqContentType;
                request.Accept = "application/json";
                if (!ApplicationConfig.Debug.AllowHttpProxy)
                {
                    //HTTP请求确保绕过系统代理，否则非 HTTPS的系统代理将会劫持
                    request.Proxy = null;
                }
                // Both values are in milliseconds: 15 seconds to get a response and 15 seconds for
                // each stream read or write.
                request.Timeout = 15000;
                request.ReadWriteTimeout = 15000;

                AddAppInfoToHeader(request);
                LogSend(requestId, parameter.ReqMode, url, parameter.ReqEntity);

                // The auth header is added only when authorization is requested and a header name
                // is set. PostRequestParameter defaults the name to "Authorization".
                if (parameter.IsAuthorization && parameter.Header.IsNotNullAndEmpty())
                {
                    request.Headers.Add(parameter.Header, parameter.AuthorizationPar);
                }
                // Timing starts before the body is written, so the elapsed time covers upload,
                // waiting and reading the reply.
                watch.Start();
                // In gzip mode a Content-Encoding header is added and the compressed text is
                // written as UTF-8 bytes. Otherwise a StreamWriter writes the raw text, and
                // finally closes it.
                if (gzip)
                {
                    request.Headers.Add("Content-Encoding", "gzip");
                    using (Stream requestStream = request.GetRequestStream())
                    {
                        string gzipResult = CompressionUtil.GzipCompress(parameter.ReqEntity, Encoding.UTF8);
                        byte[] data = Encoding.UTF8.GetBytes(gzipResult);
                        requestStream.Write(data, 0, data.Length);
                    }
                }
                else
                {
                    streamWriter = new StreamWriter(request.GetRequestStream());
                    streamWriter.Write(parameter.ReqEntity);
                    streamWriter.Flush();
                }

                webResponse = (HttpWebResponse)request.GetResponse();

                var contentEncoding = webResponse.ContentEncoding;

                // When the response reports no content encoding, the reader falls back to UTF-8.
                if (contentEncoding == null || contentEncoding.Length < 1)
                {
                    contentEncoding = "UTF-8";        //默认编码  
                }
                using (var streamReader = new StreamReader(webResponse.GetResponseStream(), Encoding.GetEncoding(contentEncoding)))
                {
                    string responseText = streamReader.ReadToEnd();
                    watch.Stop();
                    accessErr = false;

                    // CheckResponse can still throw after accessErr is cleared, so a business
                    // error is counted as a successful network access.
                    CheckResponse(requestId, responseText, forceExceptionWhileFailed, parameter.ReqAddress, watch.ElapsedMilliseconds);
                    return responseText;
                }
            }
            catch (WebException webExc)
            {
                // WebException, raised for timeouts and error statuses from GetResponse, is logged
                // with the request id and rethrown. Other exceptions skip this log.
                watch.Stop();
                LogWebError(requestId, url, webExc);
                throw;
            }
            finally
            {
                if (watch.IsRunning)
                {
                    watch.Stop();
                }

                // Runs for every attempt that got past the offline check, including attempts that
                // threw.
                NetworkAccessCounter.Instance.AddRecord(new HttpRequestInfo { Domain = parameter.GetUrl, StartTime = startTime, TotalMs = watch.ElapsedMilliseconds, AccessErr = accessErr });

                //关闭请求流
                if (streamWriter != null)
                {
                    streamWriter.Close();
                }
                //关闭响应流
                if (webResponse != null)
                {
                    webResponse.Close();
                }
            }
        }

        /// <summary>
        /// Logs and validates the reply. It throws only when a code is present, differs from 200
        /// and forceExceptionWhileFailed is true. For example, {"code":500,"msg":"x"} gives
        /// ServiceException(MapToLocal(500), "x"). A missing msg uses a default text.
        /// </summary>
        private static void CheckResponse(string requestId, string responseJson, bool forceExceptionWhileFailed, string urlPath, long elapsedMilliseconds)
        {
            LogResponse(requestId, urlPath, responseJson, elapsedMilliseconds);
            ApiRequester.CheckResponseApiJson(responseJson);
            var response = JObject.Parse(responseJson);
            var responseCode = response["code"].ToInt(0);
            if (response["code"] != null && responseCode != 200 && forceExceptionWhileFailed)
            {
                string msg = response.Property("msg") != null ? (string)response["msg"] : "请求错误";
                throw new ServiceException(ServerApiCodes.MapToLocal(responseCode), msg);
            }
        }
    }
}
