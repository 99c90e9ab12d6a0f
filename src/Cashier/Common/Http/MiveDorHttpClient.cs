/*
 * Wraps one shared HttpClient for server calls, file downloads and HTTPDNS routing. SendAsync,
 * SendReturnHeadAsync and SendInternalAsync each build a request from a string or HttpContent body
 * plus headers, pass it to SendHttpDnsRequestAsync, and turn every failure into an empty result
 * after logging it through LogRequestDetails. The first two return at once while GlobalData
 * reports offline (SendAsync lets whitelisted paths through) and add language and login-token
 * headers. LcPostAsync adds JSON parsing and the "01" business-code check on top of SendAsync.
 * SendHttpDnsRequestAsync and DownloadAsync swap the domain for an IP from HttpDnsService and keep
 * the domain in the Host header. The 401 callback, popup counter, download throttle and whitelist
 * are static state shared by all callers.
 */
using Cashier.Common.Config;
using Cashier.Common.Global;
using Cashier.Common.Model;
using Cashier.Common.Model.Pay;
using Cashier.Common.Share;
using Infrastructure.Interfaces;
using Newtonsoft.Json;
using NLog;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Text;

namespace Cashier.Common.Http
{
    /// <summary>
    /// 统一网络请求客户端
    /// </summary>
    public class MiveDorHttpClient
    {
        private static readonly NLog.Logger _logger = LogManager.GetCurrentClassLogger();
        /// <summary>
        /// The single client used by every send and download; it is built in the static constructor
        /// and this class never disposes it, so its connections are reused across calls.
        /// </summary>
        private static readonly HttpClient _httpClient;
        /// <summary>
        /// Set by Init. While it is null, SendAsync still logs 401 responses but shows no popup.
        /// </summary>
        private static IWaringNotice? _waringNotice;
        /// <summary>
        /// Popup budget for 401 responses in SendAsync. Each popup uses one, so at most three
        /// appear; nothing in this class refills it.
        /// </summary>
        private static int isNotice401Count = 3;
        /// <summary>
        /// 401未授权请求回调事件
        /// 当接收到HTTP 401响应时触发，用于处理登录态失效、权限校验失败等认证异常场景
        /// </summary>
        public static Action<string> UnauthorizedCallback = null;
        // 文件下载限流信号量
        private static readonly SemaphoreSlim _downloadThrottle = new(3, 3);

        //无网络时也要请求的url
        private static List<string> WhitelistUrl = new List<string>
        {
            "/saas/sendSmsCode",
            "/saas/getResetpwdAuthCode",
            "/saas/resetpwd",
            "/saas/updatepwd",
            "/saas/login",
            "/saas/loginConfirm",
            "/device/code/apply",
        };

        /// <summary>
        /// 初始化静态依赖项。
        /// 必须在应用启动后调用一次，绑定弹窗依赖。
        /// </summary>
        /// <param name="waringNotice">弹窗通知接口</param>
        public static void Init(IWaringNotice waringNotice)
        {
            // Replacing the notice later redirects future popups only; the 401 popup budget is not
            // reset.
            _waringNotice = waringNotice;
        }

        /// <summary>
        /// 提供 HttpClient 实例
        /// 静态实例不会被释放
        /// </summary>
        public static HttpClient HttpClient => _httpClient;

        /// <summary>
        /// Runs once, before the class is first used. It turns off Expect: 100-continue and Nagle
        /// for ServicePointManager-based connections. Cookies are off, so no server cookie is sent
        /// back. Redirects are not followed, so a 3xx response reaches EnsureSuccessStatusCode and
        /// counts as a failure. The 15-second client timeout bounds every send, including those
        /// under the 5-minute token in SendHttpDnsRequestAsync.
        /// </summary>
        static MiveDorHttpClient()
        {
            ServicePointManager.Expect100Continue = false;
            ServicePointManager.UseNagleAlgorithm = false;

            _httpClient = new HttpClient(new HttpClientHandler
            {
                UseCookies = false,
                AllowAutoRedirect = false  // 禁止自动重定向
            });

            // 设置超时时间
            _httpClient.Timeout = TimeSpan.FromSeconds(15);
        }
        /// <summary>
        /// 发送HTTP请求
        /// </summary>
        /// <param name="httpMethod">HTTP方法</param>
        /// <param name="url">请求URL</param>
        /// <param name="content">请求内容，支持HttpContent或string类型</param>
        /// <param name="headers">请求头</param>
        /// <returns>响应内容</returns>
        public static async Task<string> SendAsync(HttpMethod httpMethod, string url, object? content = null, Dictionary<string, string>? headers = null, string originReqbody = "")
        {
            // The whitelist is checked on the URL as given, before any scheme rewrite. Whitelisted
            // paths are still sent while offline.
            var isWhitelistUrl = IsWhitelistUrl(url);
            // 离线状态下直接返回空
            if (!GlobalData.Instance.IsOnline && !isWhitelistUrl)
            {
                _logger.Warn("当前为离线状态，且请求地址{0}不在白名单中", url);
                // Offline, non-whitelisted calls return before timing starts, so they leave no
                // NetworkAccessCounter record and no request log.
                return string.Empty;
            }
            if ("1".Equals(ConfigUtils.GetConfig("IsHttp")))
            {
                if (!string.IsNullOrWhiteSpace(url) && !url.Contains("qyapi.weixin.qq.com"))
                {
                    url = url.Replace("https", "http");
                }
            }
            var stopwatch = Stopwatch.StartNew();
            var now = DateTime.Now;
            // When originReqbody is given, it is what gets logged; a string body is logged only
            // when originReqbody is empty.
            string requestBody = originReqbody;
            string responseBody = string.Empty;
            HttpResponseMessage? response = null;
            Exception? exception = null;
            HttpStatusCode? statusCode = null;
            string responseHeaders = string.Empty;


            // Sets the process-wide ServicePointManager limit on every call; it is not a
            // per-request setting.
            ServicePointManager.DefaultConnectionLimit = 60;// 控制最大并发连接数

            // Stays true unless the success path completes, so the finally block records timeouts
            // and errors as failed accesses.
            bool hasErr = true;
            try
            {
                var request = new HttpRequestMessage(httpMethod, url);

                // 处理请求内容
                if (content is HttpContent httpContent)
                {
                    request.Content = httpContent;
                }
                else if (content is string jsonContent && !string.IsNullOrEmpty(jsonContent))
                {
                    // A non-empty string is sent as UTF-8 JSON. Any other object type, or an empty
                    // string, leaves the request without a body.
                    request.Content = new StringContent(
                        jsonContent,
                        Encoding.UTF8,
                        "application/json");

                    if (string.IsNullOrEmpty(requestBody))
                    {
                        requestBody = jsonContent;
                    }
                }

                // 添加请求头
                if (headers != null)
                {
                    foreach (var header in headers)
                    {
                        // Caller headers go in first and are not validated, so a caller-supplied
                        // Language or Authorization header wins over the defaults added below.
                        request.Headers.TryAddWithoutValidation(header.Key, header.Value);
                    }
                }

                if (!request.Headers.Contains("Language"))
                {
                    request.Headers.TryAddWithoutValidation("Language", Global.Global.Language);
                }

                // The login token is attached only while logged in, and only if the caller did not
                // supply one.
                if (Global.Global.IsLogin && !request.Headers.Contains("Authorization"))
                {
                    request.Headers.TryAddWithoutValidation("Authorization", Global.Global.UserInfo.loginToken);
                }
                // 请求发送
                response = await SendHttpDnsRequestAsync(request);

                // The body is read before the status check so that an error response body still
                // reaches the log.
                responseBody = await response.Content.ReadAsStringAsync();

                // Any non-2xx status throws HttpRequestException here. Because response is already
                // set, the catch can read its status code.
                response.EnsureSuccessStatusCode();
                statusCode = response.StatusCode;
                responseHeaders = FormatHeaders(response.Headers);
                hasErr = false;
                // Returning inside try still runs finally, which records and logs the successful
                // call.
                return responseBody;
            }
            catch (HttpRequestException httpEx)
            {
                statusCode = response?.StatusCode;
                exception = httpEx;
                if (response?.StatusCode == HttpStatusCode.Unauthorized)
                {
                    // The tip holds the URL and the caller's headers after FilterSensitiveHeaders,
                    // or "无" when no headers were passed. The default Authorization header added
                    // above is not among them.
                    string tip = "请求未授权 | URL:" + url + " | 请求头: " + (headers != null ? string.Join(", ", (headers.FilterSensitiveHeaders() ?? new Dictionary<string, string>()).Select(h => $"{h.Key}: {h.Value}")) : "无");
                    _logger.Warn(tip);
                    try
                    {
                        // The popup is fire-and-forget on the thread pool. The surrounding catch
                        // covers only scheduling, not failures inside NoticeMSgAsync.
                        if (_waringNotice != null && isNotice401Count > 0)
                        {
                            isNotice401Count--;
                            Task.Run(() => _waringNotice.NoticeMSgAsync(tip, true));
                        }
                    }
                    catch
                    {
                        //ignored
                    }

                    // Every 401 fires the callback, even after the popup budget is used up.
                    UnauthorizedCallback?.Invoke("登录超时");
                }
            }
            catch (TaskCanceledException timeoutEx)
            {
                // Reached on the 15-second client timeout or the 5-minute token. No status code is
                // set, so the log shows no response.
                exception = timeoutEx;
            }
            catch (Exception ex)
            {
                exception = ex;
            }
            finally
            {
                stopwatch.Stop();
                // Domain holds the full URL after any http rewrite, and TotalMs includes reading
                // the body.
                NetworkAccessCounter.Instance.AddRecord(new HttpRequestInfo() { Domain = url, StartTime = now, TotalMs = stopwatch.ElapsedMilliseconds, AccessErr = hasErr });
                LogRequestDetails(httpMethod, now, url, requestBody, headers, statusCode, responseHeaders, responseBody, exception, stopwatch.Elapsed);
            }

            // Reached only from the catch blocks, because the success path returns inside try. Any
            // failure yields an empty string, the same value an empty successful body gives.
            return exception == null ? responseBody : string.Empty;
        }

        /// <summary>
        /// 发送HTTP请求(返回响应体和响应头)
        /// </summary>
        /// <param name="httpMethod">HTTP方法</param>
        /// <param name="url">请求URL</param>
        /// <param name="content">请求内容，支持HttpContent或string类型</param>
        /// <param name="headers">请求头</param>
        /// <returns>响应内容</returns>
        public static async Task<Tuple<string, Dictionary<string, IEnumerable<string>>>> SendReturnHeadAsync(HttpMethod httpMethod, string url, object? content = null, Dictionary<string, string>? headers = null, string originReqbody = "")
        {
            // 离线状态下直接返回空
            if (!GlobalData.Instance.IsOnline)
            {
                // Unlike SendAsync, there is no whitelist exception and no IsHttp rewrite here.
                // Offline calls get an empty body and an empty header map and are not logged.
                return Tuple.Create(string.Empty, new Dictionary<string, IEnumerable<string>>());
            }

            var stopwatch = Stopwatch.StartNew();
            var now = DateTime.Now;
            string requestBody = originReqbody;
            string responseBody = string.Empty;
            HttpResponseMessage? response = null;
            Exception? exception = null;
            HttpStatusCode? statusCode = null;
            // Filled only after the status check passes, so failed calls return an empty map.
            Dictionary<string, IEnumerable<string>> responseHeaders = new Dictionary<string, IEnumerable<string>>();
            string responseHeaderstr = string.Empty;

            ServicePointManager.DefaultConnectionLimit = 60;// 控制最大并发连接数

            bool hasErr = true;
            try
            {
                var request = new HttpRequestMessage(httpMethod, url);

                // 处理请求内容
                if (content is HttpContent httpContent)
                {
                    request.Content = httpContent;
                }
                else if (content is string jsonContent && !string.IsNullOrEmpty(jsonContent))
                {
                    request.Content = new StringContent(
                        jsonContent,
                        Encoding.UTF8,
                        "application/json");
                    if (string.IsNullOrEmpty(requestBody))
                    {
                        requestBody = jsonContent;
                    }
                }

                // 添加请求头
                if (headers != null)
                {
                    foreach (var header in headers)
                    {
                        request.Headers.TryAddWithoutValidation(header.Key, header.Value);
                    }
                }

                if (!request.Headers.Contains("Language"))
                {
                    request.Headers.TryAddWithoutValidation("Language", Global.Global.Language);
                }

                if (Global.Global.IsLogin && !request.Headers.Contains("Authorization"))
                {
                    request.Headers.TryAddWithoutValidation("Authorization", Global.Global.UserInfo.loginToken);
                }
                // 发送请求

                response = await SendHttpDnsRequestAsync(request);
                responseBody = await response.Content.ReadAsStringAsync();

                response.EnsureSuccessStatusCode();
                statusCode = response.StatusCode;
                if (response.Headers != null)
                {
                    // Only response headers are copied; content headers such as Content-Type are
                    // kept in the content, not in response.Headers.
                    foreach (var header in response.Headers)
                    {
                        responseHeaders.Add(header.Key, header.Value);
                    }
                }
                responseHeaderstr = FormatHeaders(response.Headers);
                hasErr = false;
                return Tuple.Create(responseBody, responseHeaders);
            }
            catch (HttpRequestException httpEx)
            {
                statusCode = response?.StatusCode;
                exception = httpEx;
                if (response?.StatusCode == HttpStatusCode.Unauthorized)
                {

                    // A 401 here only invokes the callback; there is no popup and the popup
                    // counter is unchanged.
                    UnauthorizedCallback?.Invoke("登录超时");
                }
            }
            catch (TaskCanceledException timeoutEx)
            {
                exception = timeoutEx;
            }
            catch (Exception ex)
            {
                exception = ex;
            }
            finally
            {
                stopwatch.Stop();
                NetworkAccessCounter.Instance.AddRecord(new HttpRequestInfo() { Domain = url, StartTime = now, TotalMs = stopwatch.ElapsedMilliseconds, AccessErr = hasErr });
                LogRequestDetails(httpMethod, now, url, requestBody, headers, statusCode, responseHeaderstr, responseBody, exception, stopwatch.Elapsed);
            }
            // Reached only from the catch blocks. The header map is empty then, because copying
            // happens after the status check.
            return exception == null ? Tuple.Create(responseBody, responseHeaders) : Tuple.Create(string.Empty, responseHeaders);
        }
        /// <summary>
        /// 内部请求(不处理登录、离线状态判断)
        /// </summary>
        /// <param name="httpMethod">HTTP方法</param>
        /// <param name="url">请求URL</param>
        /// <param name="content">请求内容，支持HttpContent或string类型</param>
        /// <param name="headers">请求头</param>
        /// <returns>响应内容</returns>
        public static async Task<string> SendInternalAsync(HttpMethod httpMethod, string url, object? content = null, Dictionary<string, string>? headers = null, string originReqbody = "")
        {
            // There is no offline check and no WeChat-host exception here: with IsHttp set to "1",
            // every "https" in the URL is rewritten.
            if ("1".Equals(ConfigUtils.GetConfig("IsHttp")))
            {
                url = url.Replace("https", "http");
            }
            var stopwatch = Stopwatch.StartNew();
            var now = DateTime.Now;
            string requestBody = originReqbody;
            string responseBody = string.Empty;
            HttpResponseMessage? response = null;
            Exception? exception = null;
            HttpStatusCode? statusCode = null;
            string responseHeaders = string.Empty;

            ServicePointManager.DefaultConnectionLimit = 60;// 控制最大并发连接数
            try
            {
                var request = new HttpRequestMessage(httpMethod, url);

                // 处理请求内容
                if (content is HttpContent httpContent)
                {
                    request.Content = httpContent;
                }
                else if (content is string jsonContent && !string.IsNullOrEmpty(jsonContent))
                {
                    request.Content = new StringContent(
                        jsonContent,
                        Encoding.UTF8,
                        "application/json");
                    if (string.IsNullOrEmpty(requestBody))
                    {
                        requestBody = jsonContent;
                    }
                }

                // 添加请求头
                if (headers != null)
                {
                    // Only caller headers are sent; no Language or Authorization header is added
                    // in this method.
                    foreach (var header in headers)
                    {
                        request.Headers.TryAddWithoutValidation(header.Key, header.Value);
                    }
                }


                // 发送请求
                response = await SendHttpDnsRequestAsync(request);
                responseBody = await response.Content.ReadAsStringAsync();

                response.EnsureSuccessStatusCode();
                statusCode = response.StatusCode;
                responseHeaders = FormatHeaders(response.Headers);
                // This method makes no NetworkAccessCounter record, on success or on failure.
                return responseBody;
            }
            catch (HttpRequestException httpEx)
            {
                statusCode = response?.StatusCode;
                exception = httpEx;
                if (response?.StatusCode == HttpStatusCode.Unauthorized)
                {
                    // A 401 still fires the shared callback, even though this method otherwise
                    // ignores login state.
                    UnauthorizedCallback?.Invoke("登录超时");
                }
            }
            catch (TaskCanceledException timeoutEx)
            {
                exception = timeoutEx;
            }
            catch (Exception ex)
            {
                exception = ex;
            }
            finally
            {
                stopwatch.Stop();
                LogRequestDetails(httpMethod, now, url, requestBody, headers, statusCode, responseHeaders, responseBody, exception, stopwatch.Elapsed);
            }

            // Reached only from the catch blocks, so every failure comes back as an empty string.
            return exception == null ? responseBody : string.Empty;
        }

       

        /// <summary>
        /// 统一POST请求接口
        /// </summary>
        /// <typeparam name="T">响应模型类型</typeparam>
        /// <param name="url">请求地址</param>
        /// <param name="content">请求内容</param>
        /// <returns>包含状态信息的响应对象</returns>
        public static async Task<T> LcPostAsync<T>(string url, string content) where T : LcBase, new()
        {
            var stopwatch = Stopwatch.StartNew();
            // Starts as a failure result, so every early return reports Success false with a
            // message. The server's codes overwrite it only after the base parse succeeds.
            var result = new T
            {
                Success = false,
                ReturnMsg = "网络异常"
            };

            try
            {
                // 统一发送请求
                string responseJson = await SendAsync(HttpMethod.Post, url, content);

                // SendAsync returns empty for offline, timeout, HTTP error and an empty body
                // alike, so all of these surface here as "网络异常".
                if (string.IsNullOrEmpty(responseJson))
                {
                    _logger.Warn("返回空响应 | URL:" + url);
                    return result;
                }

                // 第一次反序列化（基础响应结构）
                var baseResponse = JsonConvert.DeserializeObject<LcBase>(responseJson);
                // The first parse reads only the shared code fields, so business failures are
                // reported even when the payload would not fit T.
                if (baseResponse is null)
                {
                    _logger.Error("基础响应解析失败 | Response:" + responseJson);
                    return result;
                }

                // 填充基础信息
                result.ReturnCode = baseResponse.ReturnCode;
                result.ResultCode = baseResponse.ResultCode;
                result.ReturnMsg = baseResponse.ReturnMsg;

                // 判断业务状态
                if (!IsBusinessSuccess(baseResponse))
                {
                    // A business failure returns the failure object carrying the server's codes
                    // and message, with Success still false.
                    return result;
                }

                // 第二次反序列化（完整响应结构）
                try
                {
                    // The second parse reads the same JSON into T; a JsonException here gives
                    // "响应数据格式异常".
                    var fullResponse = JsonConvert.DeserializeObject<T>(responseJson);
                    if (fullResponse is null)
                    {
                        _logger.Error("完整响应解析失败 | Response:" + responseJson);
                        return result;
                    }

                    // 业务成功时标记
                    fullResponse.Success = true;

                    // The returned object is the freshly parsed T, not result. Success is set in
                    // code rather than read from the JSON, so true means both codes were "01" and
                    // T parsed.
                    return fullResponse;
                }
                catch (JsonException ex)
                {
                    _logger.Error("响应反序列化异常 | Response:" + responseJson, ex);
                    result.ReturnMsg = "响应数据格式异常";
                    return result;
                }
            }
            catch (HttpRequestException httpEx)
            {
                _logger.Error("请求通信失败 | URL:" + url, httpEx);
                result.ReturnMsg = "请求通信失败";
                return result;
            }
            catch (Exception ex)
            {
                // Also catches malformed JSON in the first parse, which is reported as "请求异常".
                _logger.Error("请求异常 | URL:" + url, ex);
                result.ReturnMsg = "请求异常";
                return result;
            }
            finally
            {
                stopwatch.Stop();
                // Logged for every outcome, including early returns. This timing includes parsing,
                // unlike the one recorded in SendAsync.
                _logger.Info($"接口调用 | URL:{url} 耗时:{stopwatch.ElapsedMilliseconds}ms");
            }
        }

        /// <summary>
        /// 判断业务请求是否成功
        /// </summary>
        private static bool IsBusinessSuccess(LcBase response)
        {
            // 判断业务状态码（根据返回规范）
            return "01".Equals(response.ReturnCode, StringComparison.Ordinal) &&
                   "01".Equals(response.ResultCode, StringComparison.Ordinal);
        }


        /// <summary>
        /// Each header becomes one "Name: v1, v2" line, joined by newlines. For example,
        /// Cache-Control with values no-cache and no-store gives "Cache-Control: no-cache,
        /// no-store". Null gives "无".
        /// </summary>
        private static string FormatHeaders(IEnumerable<KeyValuePair<string, IEnumerable<string>>>? headers)
            => headers == null ? "无" : string.Join("\n", headers.Select(h => $"{h.Key}: {string.Join(", ", h.Value)}"));

        /// <summary>
        /// Builds one multi-line block per call. It logs at Error with the exception attached when
        /// there is one, otherwise at Info. Only the caller's header dictionary is passed in, so
        /// the Language and Authorization headers added by the send methods never appear. Response
        /// headers are empty text for failed calls, because they are formatted only on success.
        /// </summary>
        private static void LogRequestDetails(
                              HttpMethod httpMethod,
                              DateTime Now,
                              string url,
                              string requestBody,
                              Dictionary<string, string>? requestHeaders,
                              HttpStatusCode? statusCode,
                              string responseHeaders,
                              string responseBody,
                              Exception? exception,
                              TimeSpan duration)
        {
            // The same whitelist that allows offline sends also replaces both bodies with "已隐藏" in
            // the log.
            bool hideBody = IsWhitelistUrl(url);
            StringBuilder log = new StringBuilder()
                .AppendLine("\n=================== 请求详情 ===================")
                .AppendLine($"【请求时间】{Now:yyyy-MM-dd HH:mm:ss.fff}")
                .AppendLine($"【耗时】{duration.TotalMilliseconds}ms")
                .AppendLine($"【方法】{httpMethod}")
                .AppendLine($"【URL】{url}")
                .AppendLine($"【请求头】\n{(requestHeaders.FilterSensitiveHeaders() is null ? "无" : string.Join("\n", requestHeaders.FilterSensitiveHeaders().Select(h => $"{h.Key}: {h.Value}")))}")
                .AppendLine($"【请求体】\n{(hideBody ? "已隐藏" : requestBody ?? "无")}")
                .AppendLine("------------------------------------------------")
                .AppendLine($"【响应状态】{(statusCode.HasValue ? $"{(int)statusCode} {statusCode}" : "无响应")}")
                .AppendLine($"【响应头】\n{responseHeaders ?? "无"}")
                .AppendLine($"【响应体】\n{(hideBody ? "已隐藏" : responseBody ?? "无")}")
                .AppendLine("================================================");

            // The stack trace goes into the text and the exception is also passed to the logger,
            // so it appears in both places.
            if (exception != null)
            {
                log.AppendLine($"【异常类型】{exception.GetType().Name}")
                    .AppendLine($"【异常信息】{exception.Message}")
                    .AppendLine($"【堆栈跟踪】\n{exception.StackTrace}");
                string LogContent = log.ToString();
                _logger.Error(exception, "@{LogContent}", LogContent);
            }
            else
            {
                string LogContent = log.ToString();
                _logger.Info("@{LogContent}", LogContent);
            }
        }


        #region 下载文件
        /// <summary>
        /// 下载文件到本地
        /// </summary>
        /// <param name="url">远程URL</param>
        /// <param name="filePath">本地保存路径</param>
        /// <param name="timeSpan">响应操作的超时时间</param>
        /// <param name="cancellationToken">取消令牌</param>
        /// <param name="progress">进度回调（0-100）</param>
        /// <returns>是否下载成功</returns>
        public static async Task<bool> DownloadAsync(
                              string url,
                              string filePath,
                              TimeSpan timeSpan,
                              CancellationToken cancellationToken = default,
                              IProgress<DownloadProgressInfo>? progress = null)
        {
            // Waits for one of three slots before any work. This wait ignores cancellationToken,
            // and the slot is released in finally on every outcome.
            await _downloadThrottle.WaitAsync();
            var stopwatch = new Stopwatch();
            bool result = false;
            // Marks that FileMode.Create has created or truncated the target. Only then may the
            // finally block delete the file on failure.
            bool fileOpened = false;
            stopwatch.Start();
            try
            {
                using var request = new HttpRequestMessage(HttpMethod.Get, url);
                _logger.Info("开始下载: " + url);
                // 提取原始域名（用于 Host 头）
                string? originalHost = UrlHelper.GetDomainFromUrlHost(url);
                // When the host resolves to a usable IP, the URL is pointed at that IP and the
                // Host header keeps the domain. Otherwise the request goes to the domain as
                // written.
                if (!string.IsNullOrEmpty(originalHost))
                {
                    string[] ips = await HttpDnsService.ResolveAsync(originalHost, true);
                    string? bestIp = UrlHelper.SelectOptimalIp(ips);
                    if (!string.IsNullOrEmpty(bestIp))
                    {
                        request.RequestUri = new Uri(UrlHelper.ReplaceDomainWithIp(url, bestIp));
                        request.Headers.Host = originalHost;
                    }
                }
                // One token covers both the caller's cancellation and the timeSpan limit. It is
                // used for sending, reading and writing.
                using var linkedCts = CancellationTokenSource.CreateLinkedTokenSource(cancellationToken);
                linkedCts.CancelAfter(timeSpan);

                // ResponseHeadersRead returns once the headers arrive, so the body is streamed
                // instead of buffered in memory.
                using var response = await _httpClient.SendAsync(
                    request,
                    HttpCompletionOption.ResponseHeadersRead,
                    linkedCts.Token).ConfigureAwait(false);

                response.EnsureSuccessStatusCode();

                // This is -1 when the server sends no Content-Length. Then no per-chunk progress
                // is reported, only the final 100.
                long totalBytes = response.Content.Headers.ContentLength ?? -1L;
                _logger.Info($"文件大小: {totalBytes} bytes");

                // filePath needs a directory part. Without one this throws, the general catch
                // returns false, and nothing is deleted because no file was opened.
                Directory.CreateDirectory(Path.GetDirectoryName(filePath)!);
                // FileShare.ReadWrite lets other handles open the file while it is being written.
                // WriteThrough sends each write past the OS cache.
                using var fileStream = new FileStream(
                    filePath,
                    FileMode.Create,
                    FileAccess.Write,
                    FileShare.ReadWrite,
                    bufferSize: 16384, // 优化IO性能
                    FileOptions.Asynchronous | FileOptions.WriteThrough);
                fileOpened = true;

                using var contentStream = await response.Content
                    .ReadAsStreamAsync()
                    .ConfigureAwait(false);

                var buffer = new byte[16384];
                long totalBytesRead = 0;
                int bytesRead;

                while ((bytesRead = await contentStream.ReadAsync(
                    buffer,
                    0,
                    buffer.Length,
                    linkedCts.Token).ConfigureAwait(false)) > 0)
                {
                    await fileStream.WriteAsync(
                        buffer!,
                        0,
                        bytesRead,
                        linkedCts.Token).ConfigureAwait(false);

                    totalBytesRead += bytesRead;

                    if (progress != null && totalBytes > 0)
                    {
                        // Integer percent computed in long: 4,096 of 10,000 bytes gives 409,600 /
                        // 10,000 = 40.
                        var percent = (int)((totalBytesRead * 100) / totalBytes);

                        progress?.Report(new DownloadProgressInfo
                        {
                            BytesReceived = totalBytesRead,
                            TotalBytes = totalBytes,
                            Percentage = percent
                        });
                    }
                }

                // The final report always says 100, even when the size was unknown.
                progress?.Report(new DownloadProgressInfo
                {
                    BytesReceived = totalBytesRead,
                    TotalBytes = totalBytes,
                    Percentage = 100
                });
                _logger.Info("下载完成: " + url);
                result = true;
                return true;
            }
            catch (OperationCanceledException ex)
            {
                // A cancelled caller token is logged as a manual cancel. Anything else, including
                // the timeSpan limit and the client's 15-second timeout, is logged as a timeout.
                var reason = cancellationToken.IsCancellationRequested ? "手动取消" : "请求超时";
                _logger.Error($"{reason} [{url}]: {ex.Message}");
                result = false;
                return false;
            }
            catch (HttpRequestException ex)
            {
                _logger.Error(url + "下载异常", ex);
                result = false;
                return false;
            }
            catch (IOException ex)
            {
                // Covers failures when opening or writing the target file, as well as other IO
                // errors raised inside the try.
                _logger.Error("磁盘IO错误 [" + filePath + "]: " + ex.Message);
                result = false;
                return false;
            }
            catch (Exception ex)
            {
                _logger.Error($"未知错误 [{url}]: {ex}");
                result = false;
                return false;
            }
            finally
            {
                stopwatch.Stop();

                // Streams declared in the try block are already disposed here, so the handle is
                // closed before the delete. Only a file this call opened (and so truncated) is
                // removed; a failure before that keeps a file that was at this path before the call.
                if (!result && fileOpened && File.Exists(filePath))
                {
                    // The low 16 bits of HResult hold the Win32 error code. Codes 32 and 33, the
                    // sharing and lock violations, mean another handle still has the file open, so
                    // they are only warned. Cleanup failures are never rethrown, so they do not
                    // change the false result.
                    try
                    {
                        File.Delete(filePath);
                        _logger.Debug("已清理失败的临时文件: " + filePath);
                    }
                    catch (IOException ex) when ((ex.HResult & 0xFFFF) == 32 || (ex.HResult & 0xFFFF) == 33)
                    {
                        _logger.Warn("清理临时文件被占用(可能正被UI渲染): " + Path.GetFileName(filePath));
                    }
                    catch (Exception ex)
                    {
                        _logger.Error("清理临时文件异常: " + filePath, ex);
                    }
                }

                // The logged name is the last URL segment, including any query string.
                string name = Path.GetFileName(url);
                _logger.Info($"文件{name}下载{(result ? "成功" : "失败")}, 耗时: {stopwatch.ElapsedMilliseconds}ms");
                // Released on every return path, after cleanup, so a waiting download starts only
                // once this one has closed its file.
                _downloadThrottle.Release();
            }
        }
        #endregion

        #region HTTPDNS核心逻辑

        /// <summary>
        /// Routes a request through HTTPDNS. Requests without a URI, IP-literal hosts and hosts
        /// that resolve to nothing are sent unchanged; otherwise a copy aimed at the chosen IP is
        /// sent and the caller's request object is never sent. Exceptions from sending are not
        /// caught here and reach the caller.
        /// </summary>
        public static async Task<HttpResponseMessage> SendHttpDnsRequestAsync(HttpRequestMessage request)
        {
            // 限制总时间为5分钟
            var totalTimeout = TimeSpan.FromMinutes(5);
            // The 5-minute token is an outer cap; the client's 15-second Timeout still ends a send
            // first.
            var cts = new CancellationTokenSource(totalTimeout);

            try
            {
                // 如果没有指定URI，直接使用原始请求
                if (request.RequestUri is null)
                {
                    return await _httpClient.SendAsync(request, cts.Token);
                }

                string originalHost = request.RequestUri.Host;

                // 设置正确的Host头
                request.Headers.Host = originalHost;

                // 如果是 IP 地址，直接请求 不需要过HTTPDNS转换
                if (UrlHelper.IsIpAddress(originalHost))
                {
                    return await _httpClient.SendAsync(request, cts.Token);
                }
                // 获取可用IP列表
                string[] ips = await HttpDnsService.ResolveAsync(originalHost, true);
                // A null or empty IP list falls back to normal DNS resolution of the domain.
                if (ips == null || ips.Length == 0)
                {
                    // 原始请求发送
                    return await _httpClient.SendAsync(request, cts.Token);
                }
                // 选择IP并尝试请求
                var selectedIp = UrlHelper.SelectOptimalIp(ips);
                // Only the single chosen IP is tried. A failure there is rethrown, with no retry
                // on another IP or on the domain.
                return await SendWithIpAsync(request, originalHost, selectedIp, cts.Token);
            }
            finally
            {
                // Disposed after the awaited send completes. With the default completion option,
                // the body is already buffered by then.
                cts.Dispose();
            }
        }

        /// <summary>
        /// 尝试使用特定IP进行请求
        /// </summary>
        /// <param name="request">请求消息</param>
        /// <param name="originalHost">原始域名</param>
        /// <param name="ip">使用的IP</param>
        /// <param name="cancellationToken">取消令牌</param>
        /// <returns>HTTP响应</returns>
        private static async Task<HttpResponseMessage> SendWithIpAsync(
            HttpRequestMessage request,
            string originalHost,
            string ip,
            CancellationToken cancellationToken)
        {
            // 创建新的请求副本，使用对应的IP地址
            var newRequest = await CloneRequest(request);

            // 替换为IP地址
            var builder = new UriBuilder(newRequest.RequestUri)
            {
                Host = ip,
            };
            newRequest.RequestUri = builder.Uri;

            // Host carries the domain so the server receives the name rather than the IP; this
            // overrides the Host header copied by CloneRequest.
            newRequest.Headers.Host = originalHost;

            try
            {
                return await _httpClient.SendAsync(newRequest, cancellationToken);
            }
            catch (Exception ex)
            {
                // The log names the IP-based URL, so a failure can be tied to the resolved
                // address; the exception is then rethrown unchanged.
                _logger.Error(ex, $"HTTPDNS地址 | 请求失败，请求地址:{newRequest.RequestUri},\n错误信息{ex.Message}");
                throw;
            }
        }

        /// <summary>
        /// 克隆HTTP请求
        /// </summary>
        /// <param name="original">原始请求</param>
        /// <returns>克隆的请求</returns>
        private static async Task<HttpRequestMessage> CloneRequest(HttpRequestMessage original)
        {
            // Builds a fresh message with the same method and URI, so the caller's request object
            // keeps its domain URI.
            var clone = new HttpRequestMessage(original.Method, original.RequestUri);

            // 复制请求内容
            if (original.Content != null)
            {
                // The whole body is read into a byte array. Content headers such as Content-Type
                // are copied afterwards, because ByteArrayContent starts with none.
                clone.Content = new ByteArrayContent(await original.Content.ReadAsByteArrayAsync());

                // 复制内容头
                foreach (var header in original.Content.Headers)
                {
                    clone.Content.Headers.TryAddWithoutValidation(header.Key, header.Value);
                }
            }

            // 复制请求头
            foreach (var header in original.Headers)
            {
                // Every request header is copied, including Host, Language and Authorization;
                // SendWithIpAsync then sets Host again.
                clone.Headers.TryAddWithoutValidation(header.Key, header.Value);
            }

            return clone;
        }

        

        #endregion

        #region 无网状态白名单
        private static bool IsWhitelistUrl(string httpUrl)
        {
            if (string.IsNullOrEmpty(httpUrl))
                return false;

            foreach (string str in WhitelistUrl)
            {
                if (httpUrl.IndexOf(str, StringComparison.OrdinalIgnoreCase) >= 0)
                {
                    return true;
                }
            }

            return false;
        }
        #endregion
    }
}
