/*
 * Signs a parameter set: entries sorted by key that have non-null values are joined as key=value&
 * pairs. Then "access_token=" plus the token is appended, and the text is MD5-hashed to lowercase
 * hex.
 */
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography;
using System.Text;

namespace System
{
    public static class KeySignUtil
    {
        /// <summary>
        /// 参数按名称排序后拼接access_token，计算MD5签名
        /// </summary>
        public static string KeySign(this IDictionary<string, string> parameters, string token)
        {
            // Null or empty parameters give an empty signature without using the token.
            if (parameters == null || parameters.Count == 0) return string.Empty;
            parameters = parameters.OrderBy(a => a.Key).ToDictionary(o => o.Key, p => p.Value);
            var content = new StringBuilder();
            foreach (var item in parameters)
            {
                // Null values are skipped, but empty strings still add "key=&". For example, {b=2,
                // a=1} with token t hashes "a=1&b=2&access_token=t".
                if (item.Value != null)
                    content.Append(item.Key + "=" + item.Value + "&");
            }
            content.Append("access_token=" + token);
            byte[] hash = MD5.Create().ComputeHash(Encoding.UTF8.GetBytes(content.ToString()));
            var result = new StringBuilder();
            foreach (byte b in hash)
            {
                result.Append(b.ToString("x2"));
            }
            return result.ToString();
        }
    }
}
