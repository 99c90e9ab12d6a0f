/*
 * Builds and takes apart URL strings and rewrites hostnames to IP addresses. The host-based
 * methods use IsIpAddress to leave alone URLs whose host is already in dotted IPv4 form.
 */
using System;
using System.Text.RegularExpressions;

namespace Cashier.UIPro.Utils
{
    public static class UrlHelper
    {
        private const char Slash = '/';


        /// <summary>
        /// 地址截取
        /// </summary>
        /// <param name="host"></param>
        /// <param name="name"></param>
        /// <returns></returns>
        public static string CreateUrl(string host, string name)
        {
            if (string.IsNullOrWhiteSpace(host) || string.IsNullOrWhiteSpace(name))
            {
                return string.Empty;
            }
            return host.TrimEnd(Slash) + Slash + name.TrimStart(Slash);
        }

        /// <summary>
        /// 获取文件名
        /// </summary>
        /// <param name="url"></param>
        /// <returns></returns>
        public static string GetFileName(string url)
        {
            if (string.IsNullOrWhiteSpace(url))
            {
                throw new ArgumentNullException("url");
            }
            int pos = url.IndexOf("?");
            if (pos != -1)
            {
                url = url.Substring(0, pos);
            }
            var index = url.LastIndexOf(Slash);
            return index > -1 ? url.Substring(index + 1) : "";
        }
    

    /// <summary>
    /// 从URL中解析域名
    /// </summary>
    public static string GetDomainFromUrlHost(string url)
    {
        try
        {
            Uri uri = new Uri(url);
            // Returns null both for a dotted-IPv4 host and for a string Uri cannot parse, such as
            // a relative path.
            if (IsIpAddress(uri.Host))
                return null;
            return uri.Host;
        }
        catch (UriFormatException)
        {
            return null;
        }
    }

    /// <summary>
    /// 将URL中的域名替换为IP地址（保留路径参数）
    /// </summary>
    public static string ReplaceDomainWithIp(string url, string newIp)
    {
        try
        {
            Uri uri = new Uri(url);
            if (IsIpAddress(uri.Host))
                return url;
            // string.Replace swaps every occurrence of the host text anywhere in the URL,
            // including the path and query, not just the authority.
            return url.Replace(uri.Host, newIp);
        }
        catch (Exception)
        {
            return url;
        }
    }

    /// <summary>
    /// 验证是否是IP地址
    /// </summary>
    public static bool IsIpAddress(string host)
    {
        string pattern = @"^(\d{1,3}\.){3}\d{1,3}$";
        return Regex.IsMatch(host, pattern);
    }

    /// <summary>
    /// 从IP列表中选择最优IP（示例：随机选择）
    /// </summary>
    public static string SelectOptimalIp(string[] ips)
    {
        if (ips == null || ips.Length == 0)
            return null;
        Random rnd = new Random();
        int index = rnd.Next(ips.Length);
        return ips[index];
    }
}
}
