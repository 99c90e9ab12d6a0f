/*
 * Wraps a local recognition service that runs as a separate executable and listens for JSON
 * commands over HTTP on the loopback address. InitAI starts the executable if its process is
 * absent and retries the initialization command, and the public command methods each build a
 * JObject with a numeric "cmd" field. Commands that need the response JSON go through
 * RequestForRecognition, and commands that only need success or failure go through request; both
 * send through Post. Recognition calls share the _isRunning flag so only one runs at a time.
 * Responses to command 200 update m_RequestID, which callers later pass to confirmNew.
 */
using System.IO;
using Microsoft.Data.Sqlite;
using NLog;
using System.Diagnostics;
using System.Text;
using System.Text.RegularExpressions;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Cashier.Common.Toast;
using System.Net.Http;
using System.Net.Http.Headers;
using Cashier.Common;
using System.Net.Sockets;
using System.Net;
using System.Drawing.Imaging;
using System.Drawing;

namespace Cashier.Service.AIR
{
    public class SFAIHttpHelper
    {
        protected static readonly Logger _logger = LogManager.GetCurrentClassLogger();
        private HttpClient _httpClient;

        /// <summary>
        /// Every command is POSTed to this single endpoint, and the "cmd" field in the body selects
        /// the operation.
        /// </summary>
        private const string AI_Url = "http://127.0.0.1:5567/cmd/";
        /// <summary>
        /// Set from the "requestId" of the last command-200 response that carried one, by either
        /// RequestForRecognition or request.
        /// </summary>
        protected string m_RequestID = "";
        /// <summary>
        /// Volatile because recognition calls and IsRunning readers may be on different threads; it
        /// is set and cleared only for AiBusinessType.Recognize requests.
        /// </summary>
        private volatile bool _isRunning;

        public delegate void UpdateReceivedDataDelegate(JObject text);

        public event UpdateReceivedDataDelegate UpdateReceivedDataTextEvent;

        /// <summary>
        /// Created lazily by notifyAIWeightChange and reset to null when its connect attempt fails,
        /// so the next call tries again.
        /// </summary>
        protected Socket m_AutoTriggrtSocket = null;
        protected string m_appAuth;
        protected string m_exePath;
        public bool m_bStop;

        public  SFAIHttpHelper(string appAuth, string exePath)
        {
            m_appAuth = appAuth;
            m_exePath = exePath;
            _httpClient = new HttpClient(new HttpClientHandler
            {
                AllowAutoRedirect = true,
                MaxAutomaticRedirections = 1,
                AutomaticDecompression = System.Net.DecompressionMethods.GZip
            });
            // A request that passes five seconds is cancelled and surfaces as
            // TaskCanceledException, which RequestForRecognition logs along with thread-pool
            // counts.
            _httpClient.Timeout = TimeSpan.FromSeconds(5);
            _httpClient.DefaultRequestHeaders.Accept.Add(new MediaTypeWithQualityHeaderValue("application/json"));
        }

        //通知AI加载协议库
        public async Task<bool> InitAI()
        {
            // Without the executable nothing can be started or initialized, so it returns false
            // before any process or HTTP work.
            if (!File.Exists(m_exePath))
            {
                return false;
            }
            if (!serverIsRuning())
            {
                using (var process = new Process())
                {
                    process.StartInfo.FileName = m_exePath;
                    process.StartInfo.UseShellExecute = false;
                    process.StartInfo.CreateNoWindow = true;
                    process.Start();
                }
                // After the fixed three-second wait, a process that still isn't found is only
                // logged and the retries below still run.
                await Task.Delay(3000); // 等待服务端启动
                                        // 启动检测一次是否启动成功
                if (!serverIsRuning())
                {
                    _logger.Info("食方AI服务启动失败");
                }
            }

            // 初始化重试机制（最多10次）
            for (int retry = 0; retry < 10; retry++)
            {
                try
                {
                    _logger.Info($"发送食方AI初始化请求{retry}");
                    var initParam = new JObject
                    {
                        ["cmd"] = 100,
                        ["cameraId"] = 0,
                        ["withPic"] = true,
                        ["appAuth"] = m_appAuth,
                        ["enableBaseLib"] = false,
                        ["systemTrayVisible"] = true,
                    };

                    var result = await Init(initParam);
                    if (result)
                    {
                        return true;
                    }
                    await Task.Delay(1000);
                }
                catch (Exception ex)
                {
                    _logger.Error(ex, $"发送食方AI初始化请求异常{retry}，异常信息：{ex.Message}");
                }
            }
            return false;


        }

        /// <summary>
        /// Always scales to 320x240 whatever the source proportions, then encodes as JPEG at the
        /// given quality (default 30). Any failure, including an empty or missing path, yields an
        /// empty string rather than an exception.
        /// </summary>
        public string GetImageBase64(string imagePath, int quality = 30)
        {
            try
            {
                using (var originalImage = Image.FromFile(imagePath))
                using (var smallImage = new Bitmap(originalImage, new Size(320, 240)))
                using (var ms = new MemoryStream())
                {
                    var encoder = ImageCodecInfo.GetImageEncoders().First(c => c.FormatID == ImageFormat.Jpeg.Guid);
                    var parameters = new EncoderParameters(1);
                    parameters.Param[0] = new EncoderParameter(System.Drawing.Imaging.Encoder.Quality, quality);
                    smallImage.Save(ms, encoder, parameters);
                    return Convert.ToBase64String(ms.ToArray());
                }
            }
            catch (Exception ex)
            {
                return "";
            }
        }


        public Task<JObject> recongnize(int topk, bool withPic = true)
        {
            var paramter = new JObject
            {
                ["cmd"] = 200,
                ["topK"] = (topk),
                ["withPic"] = (withPic)
            };
            // Routed as Recognize, so it returns null without sending if another recognition is
            // still in flight.
            return RequestForRecognition(AiBusinessType.Recognize, paramter);
        }

        public Task<JObject> GetPicture()
        {
            var paramter = new JObject
            {
                ["cmd"] = 204
            };
            return RequestForRecognition(AiBusinessType.GetPic, paramter);
        }

        public Task<JObject> RecognizeObj(int topk, bool withPic = false, string img = "")
        {
            var paramter = new JObject
            {
                ["cmd"] = 200,
                ["topK"] = (topk),
                ["withPic"] = (withPic),
                ["img"] = (GetImageBase64(img))
            };
            return RequestForRecognition(AiBusinessType.Recognize, paramter);
        }


        public Task<bool> activation(string merchant, string shopName, string posNo, string license)
        {
            var paramter = new JObject
            {
                ["cmd"] = 202
            };
            var data = new JObject();
            data["merchant"] = (merchant);
            data["shopName"] = (shopName);
            data["posNo"] = (posNo);
            data["license"] = (license);
            // request masks the license inside this data object in its log line, after the real
            // value has been serialized for sending.
            paramter["data"] = data;

            return request(paramter);
        }


        public Task<bool> SetPositionAndSize(int x, int y, double w, double h)
        {
            var paramter = new JObject
            {
                ["cmd"] = 205
            };
            var data = new JObject();
            data["x"] = (x);
            data["y"] = (y);
            data["w"] = (w);
            data["h"] = (h);
            paramter["data"] = data;

            return request(paramter);
        }

        public Task<bool> isActive()
        {
            var paramter = new JObject
            {
                ["cmd"] = 203
            };
            return request(paramter);
        }

        public Task<bool> confirmNew(string requestId, string code, string name)
        {
            // Without a requestId (normally the m_RequestID from a recognition) nothing is sent
            // and the result is false.
            if (string.IsNullOrWhiteSpace(requestId))
            {
                return Task.FromResult(false);
            }
            var paramter = new JObject
            {
                ["cmd"] = 201
            };
            var data = new JObject();
            data["code"] = (code);
            data["name"] = (name);
            paramter["requestId"] = (requestId);
            paramter["data"] = data;
            return request(paramter);
        }

        public Task<bool> learn(string code, string imgPath)
        {
            var paramter = new JObject
            {
                ["cmd"] = 216
            };
            paramter["code"] = (code);
            paramter["imageFile"] = (imgPath);
            return request(paramter);
        }

        public Task<bool> cleanLearnData(string code = "")
        {
            var paramter = new JObject
            {
                ["cmd"] = 207
            };
            // An empty code leaves the "code" key out of the body entirely rather than sending an
            // empty value.
            if (code != "")
            {
                paramter["code"] = (code);
            }
            return request(paramter);
        }

        public Task<bool> getAllProductImage(List<string> oProductNames)
        {
            if (oProductNames.Count == 0)
            {
                return Task.FromResult(false);
            }
            var paramter = new JObject
            {
                ["cmd"] = 224
            };

            // Names are joined with semicolons, e.g. ["rice","soup"] becomes "rice;soup"; an empty
            // list returns false without a request.
            var name = string.Join(";", oProductNames);
            paramter["name"] = (name);
            return request(paramter);
        }

        public Task<JObject> getUsedCamearInfo()
        {
            var paramter = new JObject
            {
                ["cmd"] = 225
            };
            return RequestForRecognition(AiBusinessType.GetCamear, paramter);
        }

        public Task<bool> LanSyncLearnData(string host)
        {
            if (host == "")
            {
                return Task.FromResult(false);
            }
            var paramter = new JObject
            {
                ["cmd"] = 227
            };
            paramter["host"] = (host);
            return request(paramter);
        }


        public Task<bool> LearnPicture(string code, string name, string imageFile)
        {
            // Checks the file on this machine before sending its path, so a missing file returns
            // false with no HTTP call.
            if (string.IsNullOrEmpty(code) || string.IsNullOrEmpty(imageFile) || !File.Exists(imageFile))
            {
                return Task.FromResult(false);
            }
            var paramter = new JObject
            {
                ["cmd"] = 216,
                ["code"] = code,
                ["name"] = name,
                ["imageFile"] = imageFile
            };
            return request(paramter);
        }


        public async Task notifyAIWeightChange(double weight)
        {
            // The HTTP weight notice below is sent only once a connection to the configured local
            // port has succeeded, in this call or an earlier one; a failed connect returns without
            // sending.
            if (m_AutoTriggrtSocket == null)
            {
                m_AutoTriggrtSocket = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.IP);
                if (!m_AutoTriggrtSocket.Connected)
                {
                    try
                    {
                        IPEndPoint iPEndPoint = new IPEndPoint(IPAddress.Parse(globalConst.LOCALHOST), globalConst.AUTOPORT);
                        m_AutoTriggrtSocket.Connect(iPEndPoint);
                    }
                    catch (Exception)
                    {
                        m_AutoTriggrtSocket = null;
                        Console.WriteLine("连接服务器异常");
                        return;
                    }
                    Console.WriteLine("连接服务器成功");
                }
            }
            var paramter = new JObject
            {
                ["cmd"] = 101
            };
            paramter["weight"] = (weight);
            await request(paramter);
        }


        public void stop()
        {
            m_bStop = true;
        }

        /// <summary>
        /// Returns the parsed response, or null when the request is refused as a duplicate
        /// recognition, when the body is empty (Post's IO-failure case), when parsing fails, or
        /// when any exception occurs. All exceptions are logged, not rethrown.
        /// </summary>
        protected async Task<JObject> RequestForRecognition(AiBusinessType type, JObject paramter)
        {
            if (type == AiBusinessType.Recognize)
            {
                if (_isRunning)
                {
                    _logger.Warn("当前Ai识别正在进行中，禁止重复识别");
                    // This return sits before the try, so the finally block does not run and the
                    // in-flight call keeps the flag set.
                    return null;
                }
                _isRunning = true;
            }
            var stopwatch = Stopwatch.StartNew();
            var requestStartTime = DateTime.Now;
            Exception lastException = null;
            string businessName = type.GetDescription();
            var requestBody = JsonConvert.SerializeObject(paramter);
            var sendDataForLog = paramter.ToIgnoreJsn();
            string responseBody = string.Empty;
            JObject recognizeCmd = null;
            // Captured so a timeout log can show worker and IO thread availability before and
            // after the request.
            ThreadPool.GetAvailableThreads(out int beforeWorker, out int beforeIo);
            try
            {
                responseBody = await Post(requestBody);
                stopwatch.Stop();
                if (string.IsNullOrWhiteSpace(responseBody))
                {
                    return null;
                }
                // A response that is valid JSON but not an object throws InvalidCastException here
                // and ends in the general catch with a null result.
                recognizeCmd = (JObject)JsonConvert.DeserializeObject(responseBody);
                if (recognizeCmd == null)
                {
                    return null;
                }
                // A response without "cmd" throws here and is handled by the general catch.
                if (recognizeCmd.GetValue("cmd").ToObject<int>() == 200 && recognizeCmd.ContainsKey("requestId"))
                {
                    m_RequestID = recognizeCmd.GetValue("requestId").ToObject<string>();
                }
                NotifyMessage(recognizeCmd);
                return recognizeCmd;
            }
            catch (JsonReaderException ex)
            {
                // 捕获 JSON 解析时的异常
                _logger.Error($"【{businessName}】JSON解析异常:{ex.Message}");
                lastException = ex;
            }
            catch (TaskCanceledException ex)
            {
                ThreadPool.GetAvailableThreads(out int afterWorker, out int afterIO);
                _logger.Error($"【{businessName}】任务已取消 | 请求前worker={beforeWorker} io={beforeIo} | 请求后 worker={afterWorker} io={afterIO}");
                lastException = ex;
            }
            catch (Exception ex)
            {
                _logger.Error($"【{businessName}】任务异常:{ex.Message}");
                lastException = ex;
            }
            finally
            {
                // Logs duration, the start time, request and response even on failure, with image
                // data stripped from the response by OmitImgField.
                stopwatch.Stop();
                var timeSpan = stopwatch.Elapsed;
                var sb = new StringBuilder();
                sb.AppendLine($"【{businessName}】【请求耗时】{timeSpan.TotalMilliseconds}ms");
                sb.AppendLine($"【请求时间】{requestStartTime:yyyy-MM-dd HH:mm:ss.fff}");
                sb.AppendLine($"【发送数据】：{sendDataForLog}");
                sb.AppendLine($"【接收数据】：{OmitImgField(responseBody)}");
                if (lastException != null)
                {
                    sb.AppendLine($"【异常类型】{lastException.GetType().Name}");
                    sb.AppendLine($"【异常信息】{lastException.Message}");
                    sb.AppendLine($"【堆栈跟踪】\n{lastException.StackTrace}");
                }
                _logger.Info(sb.ToString());

                // Clears the flag on every path after the guard, including exceptions, so one
                // failure cannot block later recognitions.
                if (type == AiBusinessType.Recognize)
                {
                    _isRunning = false;
                    _logger.Info("标记位还原");
                }
            }
            return recognizeCmd;
        }

        /// <summary>
        /// Replaces each string-valued "img" property at any depth with a fixed placeholder and
        /// returns compact JSON. For example, {"cmd":200,"img":"..."} comes back with the
        /// placeholder in "img". Text that does not parse falls back to a regex over quoted "img"
        /// values.
        /// </summary>
        public static string OmitImgField(string logLine)
        {
            if (string.IsNullOrEmpty(logLine))
                return logLine;

            try
            {
                // 使用 Newtonsoft.Json.Linq 解析 JSON
                JToken parsedJson = JToken.Parse(logLine);

                // 遍历 JSON 结构，替换 img 字段的值
                ReplaceImgValues(parsedJson);

                // 将修改后的 JSON 重新序列化为字符串
                return parsedJson.ToString(Formatting.None);
            }
            catch (JsonException)
            {
                // 如果解析失败，则使用正则表达式替换
                return Regex.Replace(logLine, @"""img"":\s*""((?:[^""\\]|\\.)*)""", "\"img\":\"内容过长已省略\"", RegexOptions.Singleline);
            }
        }

        /// <summary>
        /// Walks objects and arrays recursively; an "img" whose value is not a string is descended
        /// into instead of being replaced.
        /// </summary>
        private static void ReplaceImgValues(JToken token)
        {
            if (token.Type == JTokenType.Object)
            {
                // 遍历对象的所有属性
                foreach (var prop in ((JObject)token).Properties().ToList())
                {
                    if (prop.Name == "img" && prop.Value.Type == JTokenType.String)
                    {
                        // 替换 img 属性的值
                        prop.Value = "内容过长已省略";
                    }
                    else
                    {
                        // 递归处理子节点
                        ReplaceImgValues(prop.Value);
                    }
                }
            }
            else if (token.Type == JTokenType.Array)
            {
                // 遍历数组的所有元素
                foreach (var item in (JArray)token)
                {
                    ReplaceImgValues(item);
                }
            }
        }


        protected async Task<bool> Init(JObject paramter)
        {
            var sb = new StringBuilder();
            try
            {
                var stopwatch = new Stopwatch();
                stopwatch.Start();
                var requestJson = JsonConvert.SerializeObject(paramter);
                // The clone hides appAuth in the log while the real value has already been
                // serialized into requestJson.
                var logParam = (JObject)paramter.DeepClone();
                if (logParam.ContainsKey("appAuth"))
                {
                    logParam["appAuth"] = "***";
                }
                sb.AppendLine($"【Ai初始化】发送数据：{JsonConvert.SerializeObject(logParam)}");
                var responseString = await Post(requestJson);
                stopwatch.Stop();
                sb.AppendLine($"【请求耗时】：{stopwatch.ElapsedMilliseconds}ms");
                // When Post returns an empty string after an IO failure, this parse throws
                // JsonReaderException, so the method logs and returns false.
                var resultToken = JObject.Parse(responseString); //返回数据
                sb.AppendLine($"【响应数据】：{responseString}");
                var recognizeCmd = (JObject)JsonConvert.DeserializeObject(responseString);
                if (recognizeCmd == null)
                {
                    sb.AppendLine("【响应数据】返回空");
                    return false;
                }
                sb.AppendLine($"【响应数据】：{JsonConvert.SerializeObject(resultToken, Formatting.None)}");
                // Success means a "status" whose text is exactly "0"; a missing status counts as
                // failure.
                return recognizeCmd.ContainsKey("status") && recognizeCmd.GetValue("status").ToString() == "0";
            }
            catch (JsonReaderException ex)
            {
                // 捕获 JSON 解析时的异常
                _logger.Error(ex, "【AI初始化】JSON解析错误: " + ex.Message);
            }
            catch (Exception ex)
            {
                // 捕获其他的异常
                _logger.Error(ex, "【AI初始化】未知错误: " + ex.Message);
            }
            finally
            {
                // Runs on every path, so a failed attempt still logs whatever was gathered before
                // the failure.
                _logger.Info(sb.ToString());
            }
            return false; // 处理失败的情况
        }

        /// <summary>
        /// Returns the status check for commands 100 and 203. For every other parsed response it
        /// returns true even when status is non-zero, leaving failures to NotifyMessage's logging.
        /// Example: a command-207 reply with status 1 logs a reset failure and returns true.
        /// </summary>
        protected async Task<bool> request(JObject paramter)
        {
            // Serialized before the masking below, so the service receives the real image and
            // license; the masking changes the caller's JObject too.
            var requestJson = JsonConvert.SerializeObject(paramter);

            if (paramter.ContainsKey("img"))
            {
                paramter["img"] = ("发送了AI识别照片");
            }
            if (paramter["data"] is JObject data && data.ContainsKey("license"))
            {
                data["license"] = "***";
            }
            _logger.Info("【Ai请求】发送数据：" + JsonConvert.SerializeObject(paramter, Formatting.None));
            var stopwatch = new Stopwatch();
            stopwatch.Start();
            // Called outside the try, so HTTP errors and timeouts propagate to the caller; InitAI
            // catches them, the other public commands don't.
            var responseString = await Post(requestJson);
            // This parse only builds the log line; a JSON error here is logged and processing
            // continues.
            try
            {
                var requestDto = JObject.Parse(requestJson);
                var resultToken = JObject.Parse(responseString); //返回数据
                if (resultToken.ContainsKey("img"))
                {
                    resultToken["img"] = ("收到了AI识别照片");
                }
                stopwatch.Stop();
                _logger.Info($"【Ai请求】收到数据,请求耗时：{stopwatch.ElapsedMilliseconds}ms：{JsonConvert.SerializeObject(resultToken, Formatting.None)}");
            }
            catch (JsonReaderException ex)
            {
                // 捕获 JSON 解析时的异常
                _logger.Error("【AI识别】JSON解析错误: " + ex.Message);
            }

            // An empty response (Post's IO-failure case) deserializes to null and gives false, but
            // malformed non-empty JSON throws from here.
            var recognizeCmd = (JObject)JsonConvert.DeserializeObject(responseString);
            if (recognizeCmd == null)
            {
                return false;
            }
            var cmd = recognizeCmd.GetValue("cmd").ToObject<int>();
            if (cmd == 200 && recognizeCmd.ContainsKey("requestId"))
            {
                m_RequestID = recognizeCmd.GetValue("requestId").ToObject<string>();
            }

            if (cmd == 203 && recognizeCmd.ContainsKey("status"))
            {
                //isActive
                return recognizeCmd.GetValue("status").ToString() == "0";
            }

            if (cmd == 100 && recognizeCmd.ContainsKey("status"))
            {
                return recognizeCmd.GetValue("status").ToString() == "0";
            }
            //发送通知消息
            NotifyMessage(recognizeCmd);
            return true;

        }

        /// <summary>
        /// Returns an empty string only when the HTTP failure wraps an IOException. Other transport
        /// errors and timeouts propagate, and a non-2xx status throws HttpRequestException carrying
        /// both bodies.
        /// </summary>
        protected async Task<string> Post(string requestJson)
        {
            using var content = new StringContent(requestJson, Encoding.UTF8, "application/json");
            HttpResponseMessage response;
            try
            {
                response = await _httpClient.PostAsync(AI_Url, content);
            }
            catch (HttpRequestException ex) when (ex.InnerException is IOException)
            {
                _logger.Error(ex, "Ai请求IO异常请求JSON：{requestJson}", requestJson);
                return string.Empty;
            }

            if (!response.IsSuccessStatusCode)
            {
                var responseBody = await response.Content.ReadAsStringAsync();
                throw new HttpRequestException(
                    $"Ai请求接口返回失败{(int)response.StatusCode}，响应体：{responseBody}，请求体：{requestJson}"
                );
            }
            var responseString = await response.Content.ReadAsStringAsync();
            return responseString;
        }

        public bool IsRunning { get => _isRunning; }

        public bool serverIsRuning()
        {
            // Detects the service only by process name, so any process with that name counts as
            // running.
            var processes = Process.GetProcessesByName("SFScalePlugin");
            return processes.Length > 0;
        }

        public void killProcess()
        {
            var processes = Process.GetProcessesByName("SFScalePlugin");
            foreach (var p in processes)
            {
                p.Kill();
            }
        }
        /// <summary>
        /// Returns at once and does its work on a pool thread. It restarts only a process that is
        /// currently found: it kills every match, waits two seconds, then InitAI starts the
        /// executable again and re-initializes.
        /// </summary>
        public void ResetAi(string operationName)
        {
            _ = Task.Run(async () =>
            {
                _logger.Info($"[{operationName}] {DateTime.Now:HH:mm:ss} 开始执行");

                // 获取AI插件进程
                if (!serverIsRuning())
                {
                    _logger.Info($"[{operationName}] {DateTime.Now:HH:mm:ss} 未检测到AI插件运行");
                    return;
                }
                _logger.Info($"[{operationName}] {DateTime.Now:HH:mm:ss} 开始执行AI插件进程重启任务");
                // 结束进程
                killProcess();
                await Task.Delay(2000);
                if (!serverIsRuning())
                {
                    _logger.Info($"[{operationName}] {DateTime.Now:HH:mm:ss} 已成功杀死AI进程，即将准备重启");
                }
                var result = await InitAI();
                if (result)
                {
                    _logger.Info($"[{operationName}] {DateTime.Now:HH:mm:ss} 已成功重启AI进程");
                }
            });
        }


        /// <summary>
        /// A response missing "cmd" throws here; a missing status becomes -1 and a missing message
        /// "Unknown", so both count as failures below.
        /// </summary>
        protected void NotifyMessage(JObject cmd)
        {
            var rtncmd = cmd.GetValue("cmd").ToObject<int>();
            var status = cmd.GetValue("status")?.ToObject<int>() ?? -1;
            var message = cmd.GetValue("message")?.ToObject<string>() ?? "Unknown";
            switch (rtncmd)
            {
                case 100:  // AI初始化
                    if (status == 0)
                    {
                        _logger.Info("AI识别初始化成功：" + message);
                    }
                    else
                    {
                        _logger.Info("AI识别初始化失败：" + message);
                    }
                    break;
                case 200:  // AI识别
                    if (status != 0)
                    {
                        _logger.Info("Ai识别初始化失败: " + message);
                        return;
                    }

                    break;
                case 201:  // AI学习
                    if (status != 0)
                    {
                        _logger.Info("Ai学习失败: " + message);
                        return;
                    }

                    break;
                // Commands 216 and 207 show a toast on success.
                case 216:  // Ai学习手动识别
                    if (status == 0)
                    {
                        Toast.ShowTwo("学习成功");
                    }
                    break;
                case 207:  // Ai重置记忆
                    if (status == 0)
                    {
                        Toast.ShowTwo("重置记忆成功");
                    }
                    else
                    {
                        _logger.Info("Ai重置记忆失败: " + message);
                    }
                    break;
                default:  // 未知命令
                    _logger.Info($"未知命令类型: {rtncmd}");
                    break;
            }

        }
    }
}
