/*
 * Resolves host names to IP lists over HTTP against a small set of HTTPDNS servers. Results are
 * cached per domain until an expiry time. ResolveAsync first checks the skip list and the cache.
 * On a miss it gets the server list, which is loaded once through a lazy task from settings, a
 * remote JSON file, or the built-in defaults. It orders that list by recent timeouts and queries
 * each server until one returns addresses. All state is static and shared across callers, and a
 * null result means HTTPDNS gave no answer.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text.Json;
using System.Threading;
using System.Threading.Tasks;
using NLog;
using System.Collections.Concurrent;
using System.Text;
using System.Text.Json.Serialization;
using Cashier.Common.Config;
using Newtonsoft.Json;

namespace Cashier.Common.Http
{
    public class HttpDnsService
    {

        private static readonly Logger _logger = LogManager.GetCurrentClassLogger();
        /// <summary>
        /// Expected to hold a JSON array of server IP strings. It is fetched at most once, by
        /// InitializeServerIpsAsync, and only when no servers are configured in settings.
        /// </summary>
        private const string HttpDnsUrl = "https://oss.pos-vendor.example/windows/Config/httpdns.json";

        // 默认HTTPDNS服务IP列表
        private static readonly string[] DefaultServerIps = {
            "203.107.1.1", "203.107.1.97", "203.107.1.100",
            "203.119.238.240", "106.11.25.239", "59.82.99.47"
        };
        /// <summary>
        /// Maps each domain to its addresses and a local expiry time. An entry is served only while
        /// DateTime.Now is earlier than that expiry.
        /// </summary>
        private static ConcurrentDictionary<string, (string[], DateTime)> _dnsCache = new ConcurrentDictionary<string, (string[], DateTime)>();
        /// <summary>
        /// Holds the time of the last timeout and a failure count for each server.
        /// GetHealthyServerIps reads only the timestamp.
        /// </summary>
        private static readonly ConcurrentDictionary<string, (DateTime, int)> _serverHealth = new ConcurrentDictionary<string, (DateTime, int)>();
        /// <summary>
        /// The match is exact and case-sensitive. ResolveAsync returns null for these domains
        /// without consulting the cache or any server.
        /// </summary>
        public static List<string> FilterList = new List<string>() {
            "qyapi.weixin.qq.com",
            "img-lib.pos-vendor.example",
            "oss.pos-vendor.example"
        };

        /// <summary>
        /// One client serves both the server-list fetch and every HTTPDNS query. Its 2-second
        /// timeout surfaces as a TaskCanceledException, which the OperationCanceledException branch
        /// in ResolveAsync catches.
        /// </summary>
        private static readonly HttpClient client = new HttpClient(new HttpClientHandler
        {
            UseCookies = false,
            AllowAutoRedirect = true
        }) { Timeout = TimeSpan.FromSeconds(2) };

        /// <summary>
        /// Every caller awaits the same task, so the server list is chosen once per process. That
        /// includes the fallback to the defaults.
        /// </summary>
        private static readonly Lazy<Task<string[]>> _serverIpsLazy = new Lazy<Task<string[]>>(() =>
    {

        return InitializeServerIpsAsync();
    });
        private static async Task<string[]> InitializeServerIpsAsync()
        {
            // The configured servers (this machine in the shipped settings) take the place of the
            // built-in IPs and the remote list.
            if (!string.IsNullOrEmpty(OemParameters.HTTPDNS_SERVERS))
            {
                // Empty items are dropped and the rest are trimmed, so "a, ,b " yields ["a","b"].
                return OemParameters.HTTPDNS_SERVERS.Split(',', StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries);
            }
            try
            {
                _logger.Info("正在从服务器获取HTTPDNS IP配置...");
                var response = await client.GetStringAsync(HttpDnsUrl);
                // A body that is not a JSON array throws and falls to the catch below. A null or
                // empty array falls through to the defaults.
                var ipList = JsonConvert.DeserializeObject<string[]>(response);

                if (ipList != null && ipList.Length > 0)
                {
                    _logger.Info($"成功获取 {ipList.Length} 个服务器IP");
                    return ipList;
                }

                _logger.Warn("获取的IP列表为空，使用默认IP");
                return DefaultServerIps;
            }
            catch (Exception ex)
            {
                _logger.Error(ex, "获取服务器IP配置失败，使用默认IP");
                return DefaultServerIps;
            }
        }


        // 阿里云HTTPDNS错误码映射表
        private static readonly Dictionary<int, string> ErrorCodeMessages = new()
        {
            { 400, "请求参数错误（缺少host参数或格式不正确）" },
            { 401, "账户鉴权失败（Account ID无效或未授权）" },
            { 403, "请求被拒绝（账户欠费或被禁用）" },
            { 404, "请求的资源不存在"},
            { 500, "HTTPDNS服务内部错误" },
            { 502, "网关错误" },
            { 503, "服务不可用（过载或维护）" },
            { 504, "网关超时" }
        };


        /// <summary>
        /// 程序启动时预加载核心域名
        /// </summary>
        public static async void InitializeAsync(List<string> preloadDomains)
        {
            // Domains are resolved one after another, and callers cannot await completion because
            // the method is async void. Passing false for useFallback only suppresses the fallback
            // log line.
            foreach (var domain in preloadDomains)
            {
                await ResolveAsync(domain, false);
            }
        }

        /// <summary>
        /// Returns the cached or freshly fetched addresses, or null when the domain is skipped or
        /// no server supplies any.
        /// </summary>
        public static async Task<string[]> ResolveAsync(string domain, bool useFallback = true)
        {

            string[] ips = null;
            if (FilterList.Contains(domain))
            {
                return ips;
            }
            // Example: a reply with ttl 60 cached at 10:00:00 is served from here until 10:01:00.
            if (_dnsCache.TryGetValue(domain, out var cached) && DateTime.Now < cached.Item2)
            {
                return cached.Item1;
            }

            // 移除过期缓存
            _dnsCache.TryRemove(domain, out _);

            // 获取健康服务器列表
            var serverIps = await GetHealthyServerIps();

            // 保存最后一个异常
            Exception lastException = null;

            // Healthy servers are tried first. An empty reply moves on to the next server, and so
            // does a timeout. Any other exception ends the loop and returns null.
            foreach (var serverIp in serverIps)
            {
                try
                {
                    // 生成会话ID
                    string sid = GenerateSessionId(12);

                    // 构建HTTPDNS请求URL（符合阿里云规范）
                    var requestUrl = $"http://{serverIp}/{OemParameters.ALIYUN_HTTPDNS_ACCOUNT_ID}/d?host={domain}&sid={sid}";

                    // The status code does not stop processing. The body is parsed either way, and
                    // a body without ips moves on to the next server.
                    var response = await client.GetAsync(requestUrl);

                    if (!response.IsSuccessStatusCode)
                    {
                        var errorMsg = GetErrorMessage((int)response.StatusCode, response.ReasonPhrase);
                    }

                    // Fields missing from the reply leave ips null and ttl 0, which the checks
                    // below treat as no answer and the default lifetime.
                    var result = JsonConvert.DeserializeObject<DnsResponse>(await response.Content.ReadAsStringAsync());
                    if (result == null || result.ips == null || result.ips.Length == 0)
                    {
                        continue;
                    }
                    ips = result.ips;

                    // 缓存结果，使用服务器返回的TTL或默认值
                    int cacheDuration = result.ttl > 0 ? result.ttl : 300; // 默认5分钟
                    // A ttl of 0 or less caches for 300 seconds, while ttl 120 caches for two
                    // minutes. The indexer overwrites any entry another caller stored meanwhile.
                    _dnsCache[domain] = (ips, DateTime.Now.AddSeconds(cacheDuration));

                    // Clearing the failure record keeps this server in the first group for later
                    // lookups.
                    MarkServerHealthy(serverIp);
                    return ips;
                }
                catch (HttpRequestException ex)
                {
                    lastException = ex;
                    _logger.Error($"HTTPDNS请求错误 [ServerIP: {serverIp},原域名: {domain}]: {ex?.Message}");
                    return ips;
                }
                catch (WebException ex)
                {
                    lastException = ex;
                    _logger.Error($"HTTPDNS解析请求错误-WebException [ServerIP: {serverIp},原域名: {domain}]: {ex?.Message}");
                    return ips;
                }
                catch (Exception ex) when (ex is TimeoutException || ex is OperationCanceledException)
                {
                    lastException = ex;
                    // Only timeouts demote a server. The failure time set here places it after the
                    // healthy ones for the next five minutes.
                    MarkServerUnhealthy(serverIp);
                    _logger.Error($"HTTPDNS解析超时 [ServerIP: {serverIp},原域名: {domain}]: {ex?.Message}");
                    await Task.Delay(50);
                }
                catch (Exception ex)
                {
                    lastException = ex;
                    _logger.Error($"HTTPDNS解析失败 [ServerIP: {serverIp},原域名: {domain}]: {ex?.Message}");
                    return ips;
                }
            }

            // 所有HTTPDNS服务器解析失败后降级
            if (useFallback)
            {
                // lastException is still null here when every server answered with an empty
                // address list.
                _logger.Info(
                     $"所有HTTPDNS服务IP解析失败，降级到系统DNS: {domain}，最后捕获的异常: {lastException}");

                return ips;
            }

            return ips;
        }

        /// <summary>
        /// 生成会话ID
        /// </summary>
        private static string GenerateSessionId(int length)
        {
            // 62 symbols, so each call gives a random 12-character string.
            const string chars = "abcdefghijklmnopqrstuvwxyzABCDEFGHIJKLMNOPQRSTUVWXYZ0123456789";
            var id = new StringBuilder();
            var random = new Random();
            for (int i = 0; i < length; i++)
            {
                var index = random.Next(chars.Length);
                id.Append(chars[index]);
            }
            return id.ToString();
        }

        // 获取健康服务器IP列表
        private static async Task<string[]> GetHealthyServerIps()
        {
            // Waits for the one-time server list load on first use. Later calls get the completed
            // result.
            var allIps = await _serverIpsLazy.Value;
            var healthyIps = new List<string>();
            var potentialIps = new List<string>();

            foreach (var ip in allIps)
            {
                // A server with no record, or whose last timeout is more than five minutes old,
                // counts as healthy. Example: a timeout at 10:00 returns it to the front after
                // 10:05. Each group keeps the configured order.
                if (!_serverHealth.TryGetValue(ip, out var state) ||
                    DateTime.Now > state.Item1.AddMinutes(5))
                {
                    healthyIps.Add(ip);
                }
                else
                {
                    potentialIps.Add(ip);
                }
            }

            // 优先尝试健康服务器，最后尝试不健康的
            return healthyIps.Concat(potentialIps).ToArray();
        }
        private static void MarkServerHealthy(string serverIp)
        {
            // DateTime.MinValue makes the five-minute check pass at once.
            _serverHealth[serverIp] = (DateTime.MinValue, 0);
        }
        private static void MarkServerUnhealthy(string serverIp)
        {
            if (_serverHealth.TryGetValue(serverIp, out var state))
            {
                // Each further timeout refreshes the timestamp, restarting the five-minute
                // penalty, and raises the count.
                int newFailures = state.Item2 + 1;
                _serverHealth[serverIp] = (DateTime.Now, newFailures);
            }
            else
            {
                _serverHealth[serverIp] = (DateTime.Now, 1);
            }
        }

        /// <summary>
        /// 获取错误消息（无需WebResponse实例）
        /// </summary>
        private static string GetErrorMessage(int statusCode, string reasonPhrase)
        {
            // Known HTTP codes get a fixed description. Any other code is reported with its number
            // and reason phrase.
            if (ErrorCodeMessages.TryGetValue(statusCode, out var message))
            {
                return message;
            }
            return $"HTTPDNS | 错误信息:({statusCode} {reasonPhrase})";
        }

    }
    /// <summary>
    /// Shape of an HTTPDNS reply. ttl is read as seconds by ResolveAsync.
    /// </summary>
    public class DnsResponse
    {
        public string[] ips { get; set; }



        public int ttl { get; set; }
    }

}
