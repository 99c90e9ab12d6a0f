/*
 * Dictionary helpers for logging and HTTP. One copies headers with sensitive values masked, the
 * other joins pairs into a key=value&key=value string.
 */
using System.Net;
using System.Text;

namespace System;

public static class DictionaryExtensions
{
    private static readonly string[] SensitiveHeaderKeys = { "Authorization", "token", "key_sign", "password" };

    /// <summary>
    /// 日志用：复制一份请求头，认证、令牌、签名和密码的值换成 "***"；null 返回 null
    /// </summary>
    public static Dictionary<string, string> FilterSensitiveHeaders(this IDictionary<string, string> headers)
    {
        if (headers == null) return null;
        // Masking matches by case-insensitive substring, so names such as X-Api-Token or
        // key_signature are also replaced with ***.
        return headers.ToDictionary(h => h.Key,
            h => SensitiveHeaderKeys.Any(k => h.Key.Contains(k, StringComparison.OrdinalIgnoreCase)) ? "***" : h.Value);
    }

    /// <summary>
    /// 将 Key-Value 格式的字典转换为形如 key1=value1&key2=value2 的 HTTP 请求参数字符串
    /// </summary>
    /// <param name="self">需要转换操作的字典数据</param>
    /// <param name="urlEncode">是否需要 URL 编码，默认进行编码；不编码时 Value 值将会直接转换（某些情况下可能会造成隐含错误）</param>
    /// <returns>返回转换后的符合 HTTP 请求参数格式的字符串</returns>
    public static string ToHttpKeyValueString(this IDictionary<string, string> self, bool urlEncode = true)
    {
        if (self == null || self.Count == 0)
        {
            return string.Empty;
        }

        var sb = new StringBuilder();
        foreach (var item in self)
        {
            // Pairs with a null key or value are skipped. The ampersand is added only after
            // earlier output, so skipped pairs leave no stray separators.
            if (item.Key == null || item.Value == null)
            {
                continue;
            }

            if (sb.Length > 0)
            {
                sb.Append('&');
            }

            sb.Append(item.Key);
            sb.Append('=');
            // Only values are URL-encoded and keys are appended unchanged, so {q: "a b"} becomes
            // q=a+b.
            sb.Append(urlEncode ? WebUtility.UrlEncode(item.Value) : item.Value);
        }

        return sb.ToString();
    }
}
