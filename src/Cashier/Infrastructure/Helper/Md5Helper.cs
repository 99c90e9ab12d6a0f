/*
 * Computes MD5 digests of UTF-8 text in two output styles. GetMD5Hash returns 32 uppercase hex
 * characters. PassWordMd5 writes each digest byte as an unpadded decimal number and concatenates
 * them.
 */
using System;
using System.Security.Cryptography;
using System.Text;

namespace Cashier.Infrastructure.Helper
{
    public class Md5Helper
    {
        /// <summary>
        /// 密码MD5加密
        /// </summary>
        public static string PassWordMd5(string str)
        {
            var md5 = MD5.Create();
            // 计算字符串的  Md5Hash的字节数组
            byte[] md5Hash = md5.ComputeHash(Encoding.UTF8.GetBytes(str));
            //创建Md5Hash的可输出字符串格式          
            StringBuilder sBuilder = new StringBuilder();
            //循环此字节数组，并将它格式化为十六进制字符串    
            foreach (var t in md5Hash)
            {
                sBuilder.Append(t.ToString("x2"));
            }
            // The hex string is parsed back into the same 16 bytes, which are then written as
            // decimals. Bytes 0x0A and 0xFF give "10255", so the output length varies between
            // digests.
            return ByteArrayToString(Hex2Bytes(sBuilder.ToString()));
        }

        /// <summary>
        /// Md5加密
        /// </summary>
        public static string GetMD5Hash(string str)
        {
            using (MD5 md5Hash = MD5.Create())
            {
                byte[] md5Hash1 = md5Hash.ComputeHash(Encoding.UTF8.GetBytes(str));
                StringBuilder sBuilder = new StringBuilder();
                for (var i = 0; i < md5Hash1.Length; i++)
                {
                    sBuilder.AppendFormat("{0:X2}", md5Hash1[i]);
                }
                return sBuilder.ToString();
            }
        }


        private static byte[] Hex2Bytes(string hex)
        {
            // Expects an even-length hex string; each pair of characters becomes one byte.
            byte[] data = new byte[hex.Length / 2];
            for (int i = 0; i < data.Length; i++)
            {
                data[i] = Convert.ToByte(hex.Substring(i * 2, 2), 16);
            }
            return data;
        }
        private static string ByteArrayToString(byte[] b)
        {
            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < b.Length; i++)
            {
                sb.Append(ByteToNumString(b[i]));
            }
            return sb.ToString();
        }
        private static string ByteToNumString(byte b)
        {

            int _b = b;
            if (_b < 0)
            {
                _b = 256 + _b;
            }
            // No zero padding is added: 7 gives "7" and 200 gives "200".
            return _b.ToString();
        }
    }
}
