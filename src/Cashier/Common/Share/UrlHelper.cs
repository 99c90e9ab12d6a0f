/*
 * Joins URL pieces, pulls file names out of URLs, and rewrites request URLs so their host name is
 * replaced by an address resolved through HttpDnsService. HttpDnsUrl resolves the host,
 * SelectOptimalIp picks one address at random, and ReplaceDomainWithIp puts it into the URL. The
 * two SetRequestUrl overloads use the same steps and then restore the original name as the Host
 * header, so the server still sees the domain. URLs whose host is already a dotted IPv4 address,
 * and URLs that fail to parse, are left unchanged. The class keeps no state apart from its logger.
 */
using Cashier.Common.Http;
using NLog;
using System;
using System.Net;
using System.Net.Http;
using System.Text.RegularExpressions;
using System.Threading.Tasks;

namespace Cashier.Common.Share
{
    public static class UrlHelper
    {
        private static readonly NLog.Logger _logger = NLog.LogManager.GetCurrentClassLogger();
        private const char Slash = '/';

        /// <summary>
        /// 创建URL
        /// </summary>
        /// <param name="host">网站域名</param>
        /// <param name="name">URL名称</param>
        /// <returns></returns>
        public static string CreateUrl(string host, string name)
        {
            if (string.IsNullOrWhiteSpace(host) || string.IsNullOrWhiteSpace(name))
            {
                return string.Empty;
            }

            return host.TrimEnd(Slash) + Slash + name.TrimStart(Slash);
        }
        public static string Compose(string baseUrl, params string[] segments)
        {
            string result = baseUrl;
            foreach (string segment in segments)
            {
                result = CreateUrl(result, segment);
            }
            return result;
        }

        /// <summary>
        /// 获取URL文件名称
        /// </summary>
        /// <param name="url"></param>
        /// <returns></returns>
        public static string GetFileName(string url)
        {
            // Empty and whitespace-only values also throw ArgumentNullException, not only null.
            if (string.IsNullOrWhiteSpace(url))
            {
                throw new ArgumentNullException("url");
            }

            // The query is stripped first: "a/b/c.zip?x=1" gives "c.zip". A value without a slash,
            // or one ending in a slash, gives an empty string.
            int queryIndex = url.IndexOf("?");
            if (queryIndex != -1)
            {
                url = url.Substring(0, queryIndex);
            }
            int nameIndex = url.LastIndexOf(Slash);
            if (nameIndex > -1)
            {
                return url.Substring(nameIndex + 1);
            }
            return "";
        }

        /// <summary>
        /// 获取HTTPDNS解析后的URL。
        /// </summary>
        /// <param name="url">原始URL。</param>
        /// <param name="originalHost">原始请求中的域名，如果提供此参数，则不从URL中重新解析域名</param>
        /// <returns>使用IP替换域名后的URL。</returns>
        public static async Task<string> GetHttpDnsUrl(string url, string originalHost = null)
        {
            // A null result means no rewrite was made, and the caller should keep its original
            // URL.
            return await HttpDnsUrl(url, originalHost);
        }
        /// <summary>
        /// 返回HTTPDNS解析后的URL。
        /// </summary>
        /// <param name="url"></param>
        /// <param name="originalHost"></param>
        /// <returns></returns>
        public static async Task<string> HttpDnsUrl(string url, string originalHost)
        {
            ///如果原始的host没有提供，则从url中解析域名
            if (string.IsNullOrEmpty(originalHost))
            {
                // If the URL's host is an IP address or the URL is malformed, this gives null, so
                // resolution is skipped and null is returned. A supplied originalHost only chooses
                // which name is resolved. ReplaceDomainWithIp still replaces the URL's own host.
                originalHost = GetDomainFromUrlHost(url);
            }
            if (!string.IsNullOrEmpty(originalHost))
            {
                // 尝试解析域名（这里直接对原始域名解析，日志显示原始域名为公网域名时也会解析）
                var ips = await HttpDnsService.ResolveAsync(originalHost, true);

                // If resolution returns null or no addresses, control falls through to the null
                // return.
                if (ips != null && ips.Length > 0)
                {
                    // 选择一个IP（可以随机选择，也可以根据某些策略选择）
                    string selectedIp = SelectOptimalIp(ips);
                    if (!string.IsNullOrEmpty(selectedIp))
                    {
                        // 替换URL中的域名为IP
                        string httpDnsUrl = ReplaceDomainWithIp(url, selectedIp);
                        _logger.Info("发送http请求地址： " + url + "，转换后httpdnsUrl：" + httpDnsUrl);
                        return httpDnsUrl;
                    }
                }
            }
            return null;
        }


        /// <summary>
        /// 从URL中获取主机域名，如果host是IP地址则返回null
        /// </summary>
        /// <param name="url">完整的URL</param>
        /// <returns>主机域名或null</returns>
        public static string GetDomainFromUrlHost(string url)
        {
            try
            {
                // Relative or malformed URLs are caught and give null. A null url throws
                // ArgumentNullException, since only UriFormatException is caught.
                var uri = new Uri(url);
                // 如果是IP地址，返回null
                if (IsIpAddress(uri.Host))
                {
                    return null;
                }
                return uri.Host;
            }
            catch (UriFormatException)
            {
                // URL格式无效
                return null;
            }
        }

        /// <summary>
        /// 将URL中的域名替换为IP，如果host已是IP地址则返回原始URL
        /// </summary>
        /// <param name="url">完整的URL</param>
        /// <returns>替换后的URL</returns>
        public static string ReplaceDomainWithIp(string url, string newIp)
        {
            // Unlike GetDomainFromUrlHost, every exception is caught here, including one from a
            // null url, and the input is returned as given.
            try
            {
                var uri = new Uri(url);
                // 如果是IP地址，返回原始URL
                if (IsIpAddress(uri.Host))
                {
                    return url;
                }

                // 替换主机头部分为IP
                var newUrl = url.Replace(uri.Host, newIp);

                return newUrl;
            }
            catch (Exception)
            {
                // URL格式无效，返回原始URL
                return url;
            }
        }

        /// <summary>
        /// 判断是否是IP地址
        /// </summary>
        /// <param name="host">主机名</param>
        /// <returns>是否是IP地址</returns>
        public static bool IsIpAddress(string host)
        {
            // 简单的IPv4检测正则表达式
            string ipPattern = @"^(\d{1,3}\.){3}\d{1,3}$";
            // Any four dot-separated groups of one to three digits match, including 999.0.0.1.
            // IPv6 hosts never match, so they are treated as names and resolved.
            return System.Text.RegularExpressions.Regex.IsMatch(host, ipPattern);
        }

        /// <summary>
        /// 选择一个IP
        /// </summary>
        /// <param name="ips"></param>
        /// <returns></returns>
        public static string SelectOptimalIp(string[] ips)
        {
            if (ips == null || ips.Length == 0)
            {
                return null;
            }

            // 随机选择一个IP；可以根据需要实现更复杂的选择逻辑，比如考虑地域、健康状态等
            Random rand = new Random();
            // Each resolved address has an equal chance of being picked.
            int index = rand.Next(ips.Length);
            return ips[index];
        }

        /// <summary>
        /// 设置请求URL，使用HttpDns
        /// </summary>
        /// <param name="request"></param>
        /// <param name="url"></param>
        /// <returns></returns>
        public static string SetRequestUrl(ref HttpWebRequest request, string url)
        {
            // 从原始URL中获取域名（不是主机，可能是IP）
            string originalHost = GetDomainFromUrlHost(url);
            string httpDnsUrl = string.Empty;
            // Task.Run(...).Result blocks the calling thread until resolution finishes. The async
            // work runs on the thread pool instead of the caller's context. A failure surfaces as
            // an AggregateException.
            if (!string.IsNullOrEmpty(originalHost))
            {
                // 在后台线程中执行异步方法并等待结果
                httpDnsUrl = Task.Run(async () => await GetHttpDnsUrl(url, originalHost)).Result;

                // The caller's request is replaced by a new one built from the rewritten URL.
                // Anything set on the old request is not carried over, so configure the request
                // after this call.
                if (!string.IsNullOrEmpty(httpDnsUrl))
                {
                    // 使用HttpDns解析后的URL替换原URL
                    url = httpDnsUrl;
                    // 直接使用替换后的URL (不再修改Host属性)
                    request = (HttpWebRequest)WebRequest.Create(url);
                    // 设置 Host 头
                    request.Host = originalHost;
                    return httpDnsUrl;
                }
            }

            // Without a rewrite, the original url is returned and the request is left untouched.
            return url;
        }

        /// <summary>
        /// httpclient
        /// 设置请求URL，使用 HttpDns
        /// </summary>
        /// <param name="client"></param>
        /// <param name="url"></param>
        /// <returns></returns>
        public static async Task<string> SetRequestUrl(HttpClient client, string url)
        {
            // 从原始URL中获取域名（不是主机，可能是IP）
            string originalHost = GetDomainFromUrlHost(url);
            // These are the same steps as HttpDnsUrl, written inline and without logging.
            if (!string.IsNullOrEmpty(originalHost))
            {
                // 尝试解析域名（这里直接对原始域名解析，日志显示原始域名为公网域名时也会解析）
                var ips = await HttpDnsService.ResolveAsync(originalHost, true);

                if (ips != null && ips.Length > 0)
                {
                    // 选择一个IP（可以随机选择，也可以根据某些策略选择）
                    string selectedIp = SelectOptimalIp(ips);
                    if (!string.IsNullOrEmpty(selectedIp))
                    {
                        // 替换URL中的域名为IP
                        url = ReplaceDomainWithIp(url, selectedIp);
                        //设置正确的 Host 头，使用原始的域名
                        client.DefaultRequestHeaders.Host = originalHost;
                    }
                }
            }

            // The URL is returned with its host replaced, or unchanged when the host is an IP
            // address, the URL is invalid or nothing was resolved.
            return url;
        }
    }
}
