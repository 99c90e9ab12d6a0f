using System;
using System.Security.Cryptography;
using System.Text;
using Cashier.Common.Enums;
using Cashier.Common.Util;

namespace Cashier.Infrastructure.Helper
{
    /// <summary>
    /// Date text helpers and AES text encryption keyed by a token string (AES-ECB, PKCS7, Base64).
    /// </summary>
    public class CommonMethods
    {
        /// <summary>
        /// 是否只含数字
        /// </summary>
        public static bool IsInterger(string value)
        {
            return IPAddressUtils.IsInterger(value);
        }

        /// <summary>
        /// "yyyy-MM-dd HH:mm:ss" 转为日期文字 "yyyy-MM-dd"
        /// </summary>
        public static string ConvertStringToData(string time)
        {
            return Convert.ToDateTime(time).ToString("yyyy-MM-dd");
        }

        /// <summary>
        /// 文字转时间；null、空或无法解析时为 DateTime.MinValue
        /// </summary>
        public static DateTime StringToDateTime(string value)
        {
            return DateTime.TryParse(value, out var dateTime) ? dateTime : DateTime.MinValue;
        }

        /// <summary>
        /// 获取开始时间/结束时间：今日，或截至今日的最近7天/30天/90天
        /// </summary>
        public static Tuple<string, string> StartToEndTime(DateTypeEnum value)
        {
            DateTime today = DateTime.Today;
            DateTime startTime = today;
            switch (value)
            {
                case DateTypeEnum.InThePastSevenDays:
                    startTime = today.AddDays(-6); // 今天 + 往前推6天 = 共7天
                    break;
                case DateTypeEnum.InThePastThirtyDays:
                    startTime = today.AddDays(-29);
                    break;
                case DateTypeEnum.InThePastNinetyDays:
                    startTime = today.AddDays(-89);
                    break;
            }
            return Tuple.Create(startTime.ToString("yyyy-MM-dd 00:00:00"), today.ToString("yyyy-MM-dd 23:59:59"));
        }

        /// <summary>
        /// AES加密，返回Base64
        /// </summary>
        public string AESEncrypt(string key, string plainText)
        {
            using var aes = CreateAes(key);
            var input = Encoding.UTF8.GetBytes(plainText);
            return Convert.ToBase64String(aes.EncryptEcb(input, PaddingMode.PKCS7));
        }

        /// <summary>
        /// AES解密Base64密文
        /// </summary>
        public string AESDecrypt(string key, string cipherText)
        {
            using var aes = CreateAes(key);
            var input = Convert.FromBase64String(cipherText);
            return Encoding.UTF8.GetString(aes.DecryptEcb(input, PaddingMode.PKCS7));
        }

        /// <summary>
        /// 解密本机保存的密文，密钥由设备号和终端号组成，换机后无法解密
        /// </summary>
        public string SafeDecrypt(string cipherText, string deviceId, string terminalNo)
        {
            return AESDecrypt($"{deviceId}{terminalNo}", cipherText);
        }

        /// <summary>
        /// A key of 16, 24 or 32 UTF-8 bytes is used as it is; any other length is cut or
        /// zero-padded to 32 bytes.
        /// </summary>
        private static Aes CreateAes(string key)
        {
            var keyBytes = Encoding.UTF8.GetBytes(key ?? string.Empty);
            if (keyBytes.Length != 16 && keyBytes.Length != 24 && keyBytes.Length != 32)
            {
                Array.Resize(ref keyBytes, 32);
            }
            var aes = Aes.Create();
            aes.Key = keyBytes;
            return aes;
        }
    }
}
