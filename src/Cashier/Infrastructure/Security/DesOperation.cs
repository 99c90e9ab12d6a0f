/*
 * Encrypts and decrypts strings with DES, turning UTF-8 text into Base64 ciphertext and back. The
 * two static methods mirror each other, so a value round-trips only when both sides pass the same
 * key and IV strings.
 */
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace Cashier.Infrastructure.Security
{
    /// <summary>
    /// DES加解密
    /// </summary>
    public class DesOperation
    {
        /// <summary>
        /// DES解密
        /// </summary>
        /// <param name="encryptedValue">要解密的字符串</param>
        /// <param name="key">密钥</param>
        /// <param name="iv">加密向量</param>
        /// <returns></returns>
        public static string DESDecrypt(string encryptedValue, string key, string iv)
        {
            using (DESCryptoServiceProvider des = new DESCryptoServiceProvider())
            {
                // Key and IV are the UTF-8 bytes of the given strings, so each must encode to
                // exactly 8 bytes, for example an 8-character ASCII string; other lengths make the
                // setter throw.
                des.Key = Encoding.UTF8.GetBytes(key);
                des.IV = Encoding.UTF8.GetBytes(iv);
                using (var transform = des.CreateDecryptor())
                {
                    // Input that is not valid Base64 throws FormatException here, before any
                    // decryption.
                    byte[] inputBytes = Convert.FromBase64String(encryptedValue);
                    using var ms = new MemoryStream();
                    using (var stream = new CryptoStream(ms, transform, CryptoStreamMode.Write))
                    {
                        stream.Write(inputBytes, 0, inputBytes.Length);
                        // FlushFinalBlock processes the last block and removes its padding, so a
                        // mismatched key or damaged ciphertext tends to fail here.
                        stream.FlushFinalBlock();
                    }
                    // ms is read after the CryptoStream has closed it, which MemoryStream.ToArray
                    // still allows.
                    return Encoding.UTF8.GetString(ms.ToArray());
                }
            }
        }

        /// <summary>
        /// DES加密
        /// </summary>
        /// <param name="originalValue"></param>
        /// <param name="key"></param>
        /// <param name="iv"></param>
        /// <returns></returns>
        public static string DESEncrypt(string originalValue, string key, string iv)
        {
            using (DESCryptoServiceProvider des = new DESCryptoServiceProvider())
            {
                des.Key = Encoding.UTF8.GetBytes(key);
                des.IV = Encoding.UTF8.GetBytes(iv);
                using (var transform = des.CreateEncryptor())
                {
                    byte[] inputBytes = Encoding.UTF8.GetBytes(originalValue);
                    using var ms = new MemoryStream();
                    using (var stream = new CryptoStream(ms, transform, CryptoStreamMode.Write))
                    {
                        stream.Write(inputBytes, 0, inputBytes.Length);
                        // The final block is padded, so with 8-byte DES blocks 5 input bytes give
                        // 8 bytes of ciphertext and 8 give 16.
                        stream.FlushFinalBlock();
                    }
                    return Convert.ToBase64String(ms.ToArray());
                }
            }
        }
    }
}
