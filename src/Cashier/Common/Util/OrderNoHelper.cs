/*
 * Builds order numbers and transaction trace strings from the clock, the logged-in user's posNo
 * and random digits. BuildOrderNo and GetProductSaleNo pass posNo through GetFixLenStr to get
 * exactly eight characters, while BuildTerminalTrace appends it as is. The random digits come from
 * GenerateRandomNumber, which draws from a cryptographic generator.
 */
using Cashier.Common.Enums;
using Cashier.Common.Extens;
using Cashier.Common.Global;
using NLog;
using System;
using System.Security.Cryptography;
using System.Text;

namespace Cashier.Common.Util
{
    /// <summary>
    /// 订单编号工具类
    /// </summary>
    public class OrderNoHelper
    {
        private static Random random = null;

        /// <summary>
        /// 生成24位订单号（时间戳10位 + 业务类型3位 + 机号8位 + 随机数3位）
        /// </summary>
        /// <param name="orderType">订单类型（保留参数，暂未使用）</param>
        /// <returns>24位订单号</returns>
        public static string BuildOrderNo(MiveDorSaleOrderType orderType = MiveDorSaleOrderType.Sale)
        {
            string posNo = string.Empty;
            // Falls back to an empty string when no user or user info is loaded, and GetFixLenStr
            // then pads that to "00000000".
            posNo = Global.Global.UserInfo?.user_info?.posNo ?? "";

            posNo = GetFixLenStr(posNo, 8);


            // Length is 10 timestamp digits (while Unix seconds stay ten digits long), the literal
            // "102", 8 posNo characters and 3 random digits, giving 24. orderType does not change
            // the result.
            return GetUnixTimestamp().ToString() + "102" + posNo + GenerateRandomNumber(3);
        }
        /// <summary>
        /// Whole seconds since the Unix epoch in UTC; the cast truncates the fractional part toward
        /// zero.
        /// </summary>
        public static long GetUnixTimestamp()
        {
            // Unix纪元：1970-01-01 00:00:00 UTC
            DateTime unixEpoch = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);

            // 当前UTC时间与Unix纪元的时间差（秒）
            return (long)(DateTime.UtcNow - unixEpoch).TotalSeconds;
        }
        /// <summary>
        /// 获取商品上传专用订单号
        /// 规则：机器号（8位）+年月日时分秒毫秒（17位） + 随机数（4位）
        /// </summary>
        /// <returns></returns>
        public static string GetProductSaleNo()
        {
            string terminalTrace = string.Empty;

            string posNo = Global.Global.UserInfo?.user_info?.posNo ?? "";

            posNo = GetFixLenStr(posNo, 8);

            // Local time with milliseconds is always 17 digits, so the result is 8 + 17 + 4 = 29
            // characters.
            string yyyyMMddHHmmsss = DateTime.Now.ToString("yyyyMMddHHmmssfff");


            terminalTrace = posNo + yyyyMMddHHmmsss + GenerateRandomNumber(4);

            return terminalTrace;
        }


        /// <summary>
        /// 获取交易流水号
        /// 格式：LS + 类型代码(XS/TH/CZ/N7) + W + yyMMddHHmmss + 机器号 + 6位随机数
        /// </summary>
        /// <param name="orderType">订单类型（影响流水号类型代码）</param>
        /// <param name="isN7">是否N7订单（覆盖orderType的类型代码）</param>
        /// <returns>交易流水号</returns>
        public static string BuildTerminalTrace(MiveDorSaleOrderType orderType = MiveDorSaleOrderType.Sale, bool isN7 = false)
        {
            string posNo = Global.Global.UserInfo?.user_info?.posNo ?? "";
            // XS covers Sale and any order type not listed below; isN7 takes priority over
            // orderType.
            string typeCode = "XS";
            if (isN7) typeCode = "N7";
            else switch (orderType)
                {
                    case MiveDorSaleOrderType.Return: typeCode = "TH"; break;
                    case MiveDorSaleOrderType.Recharge: typeCode = "CZ"; break;
                }

            // posNo is not padded here, so the total length varies with it. The timestamp is local
            // time to the second.
            return "LS" + typeCode + "W" + DateTime.Now.ToString("yyMMddHHmmss") + posNo + GenerateRandomNumber(6);
        }

        /// <summary>
        /// 获取交易时间
        /// </summary>
        /// <returns></returns>
        public static string BuildTraceTime()
        {
            return DateTime.Now.FormatyyyyMMddHHmmss();
        }

        #region Private
        /// <summary>
        /// Normalizes to exactly len characters. Longer strings keep their first len characters,
        /// and shorter ones are left-padded with '0', so "A12" with 8 gives "00000A12". Null counts
        /// as empty, and len &lt;= 0 yields "".
        /// </summary>
        private static string GetFixLenStr(string str, int len)
        {
            if (str == null)
            {
                str = "";
            }

            if (len <= 0)
            {
                return "";
            }

            if (str.Length > len)
            {
                str = str.Substring(0, len);
            }
            else if (str.Length < len)
            {
                str = str.PadLeft(len, '0');
            }
            return str;
        }


        /// <summary>
        /// 生成指定位数的数字
        /// </summary>
        /// <param name="length">数字长度</param>
        /// <returns>随机数</returns>
        public static string GenerateRandomNumber(int length)
        {
            if (length <= 0)
            {
                throw new ArgumentException("长度必须大于0", nameof(length));
            }

            // 计算数字范围
            int min = (int)Math.Pow(10, length - 1);
            int max = (int)Math.Pow(10, length);

            // 使用安全的加密随机数
            using (var rng = new RNGCryptoServiceProvider())
            {
                byte[] randomBytes = new byte[4];
                rng.GetBytes(randomBytes);
                uint randomUint = BitConverter.ToUInt32(randomBytes, 0);

                // Reduces the 32-bit value modulo the span and adds it to min; for length 3 that
                // is 100 + (r % 900).
                int result = (int)(min + (randomUint % (max - min)));
                return result.ToString();
            }
        }

        private static string GetRandom6Len()
        {
            if (random == null)
            {
                random = new Random();
            }

            // The upper bound is exclusive, so values run from 100000 to 999999 and always have
            // six digits.
            return random.Next(100000, 1000000).ToString();
        }



        #endregion Private
    }
}
