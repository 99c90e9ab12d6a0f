/*
 * Builds an MD5 signature over request parameters sorted by key. The pairs are joined as key=value
 * with & and end with the signing key, and the result is lowercase or uppercase hex according to
 * the constructor flag.
 */
using System.Security.Cryptography;
using NLog;

namespace Cashier.Infrastructure.Security
{
    /// <summary>
    /// 键值对MD5签名器
    /// key按字母升序排序
    /// </summary>
    public class KeyValueMd5Signer
    {
        private static readonly Logger _logger = LogManager.GetCurrentClassLogger();

        private readonly bool _upperCase;

        public KeyValueMd5Signer(bool upperCase = false)
        {
            _upperCase = upperCase;
        }

        /// <summary>
        /// 签名
        /// </summary>
        /// <param name="requestParams">请求参数（注：不包含key）</param>
        /// <param name="key">签名key</param>
        /// <param name="keyName">签名key传参名</param>
        /// <returns>MD5结果（小写字母）</returns>
        public string Sign(IDictionary<string, string> requestParams, string key, string keyName = "key")
        {
            // 按字母升序
            var sortedParams = new SortedDictionary<string, string>(requestParams);

            var requestStr = string.Join("&", sortedParams.Select(o => $"{o.Key}={o.Value}"));

            // Example: {b:2, a:1} with key k gives a=1&b=2&key=k; empty params give &key=k, and a
            // null value renders as nothing after the equals sign.
            var waitSignStr = $"{requestStr}&{keyName}={key}";
            _logger.Debug($"待签名串为：{requestStr}&{keyName}=******");

            var sign = Md5Util.Md5(waitSignStr, _upperCase);
            _logger.Debug($"计算的签名为：{sign}");

            return sign;
        }
    }
}
