/*
 * Derives the 16-character MD5 form of a string by hashing its UTF-8 bytes.
 */
using System.Security.Cryptography;
using System.Text;

namespace Product.Infrastructure.Security
{
    /// <summary>
    /// MD5
    /// </summary>
    public static class Md5Util
    {
        /// <summary>
        /// 16位MD5：32位小写MD5的第9到24位
        /// </summary>
        public static string Md5_16(string input)
        {
            var hash = MD5.HashData(Encoding.UTF8.GetBytes(input));
            // Bytes 4 to 11 give the middle 16 hex digits; ToHexString writes uppercase, hence the
            // lowering.
            return Convert.ToHexString(hash, 4, 8).ToLowerInvariant();
        }
    }
}
