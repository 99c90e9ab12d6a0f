using System;
using System.Security.Cryptography;
using System.Text;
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
