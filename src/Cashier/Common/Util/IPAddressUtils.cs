/*
 * Provides static string checks and a format builder. IsIp rejects blank input and then applies a
 * dotted-quad IPv4 pattern. IsInterger is a digits-only test, and BuildScaleFixedFormat builds
 * numeric format strings.
 */
using System;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;

namespace Cashier.Common.Util
{
    /// <summary>
    /// 请求IP地址校验 Util
    /// </summary>
    public class IPAddressUtils
    {
        /// <summary>
        /// 初始化对象
        /// </summary>
        public static readonly Regex RegexIp = new("^(25[0-5]|2[0-4]\\d|1\\d\\d|[1-9]\\d|\\d)(\\.(25[0-5]|2[0-4]\\d|1\\d\\d|[1-9]\\d|\\d)){3}$");

        /// <summary>
        /// Returns a .NET custom numeric format with exactly `decimals` zeros after the point. For
        /// example, 2 gives "0.00" and 0 gives "0".
        /// </summary>
        public static string BuildScaleFixedFormat(int decimals)
        {
            if (decimals < 0)
            {
                throw new ArgumentOutOfRangeException("小数位数不能是负数");
            }
            var sb = new System.Text.StringBuilder();
            sb.Append("0");
            if (decimals > 0)
            {
                sb.Append(".");
                for (int i = 0; i < decimals; i++)
                {
                    sb.Append("0");
                }
            }
            return sb.ToString();
        }

        /// <summary>
        /// 校验数字
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public static bool IsInterger(string value)
        {
            // The * quantifier lets the empty string match, so "" returns true; a null value
            // throws from Regex.IsMatch.
            string pattern = @"^\d*$";
            return Regex.IsMatch(value, pattern);
        }

        /// <summary>
        /// 检测是否符合IP地址格式
        /// </summary>
        /// <param name="ip">要检测的IP地址</param>
        /// <returns>检测结果</returns>
        public static bool IsIp(string ip)
        {
            if (string.IsNullOrWhiteSpace(ip))
            {
                return false;
            }

            return RegexIp.IsMatch(ip);
        }
    }
}
