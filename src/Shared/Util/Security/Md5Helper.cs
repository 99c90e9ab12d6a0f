/*
 * Hashes a string's UTF-8 bytes with MD5 and returns the 16-byte digest as 32 lowercase hex
 * characters; null input returns null.
 */
using System.Security.Cryptography;
using System.Text;

namespace Shared.Util.Security
{
    public class Md5Helper
    {
        /// <summary>
        /// 计算字符串的MD5（小写十六进制）
        /// </summary>
        public static string Md5(string input)
        {
            if (input == null) return null;
            byte[] hash = MD5.Create().ComputeHash(Encoding.UTF8.GetBytes(input));
            var sb = new StringBuilder();
            for (int i = 0; i < hash.Length; i++)
            {
                sb.Append(hash[i].ToString("x2"));
            }
            return sb.ToString();
        }
    }
}
