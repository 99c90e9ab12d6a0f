/*
 * Computes MD5 hex digests of strings and of key-value parameter sets. Md5 and GetMD5WithString
 * both hash the UTF-8 bytes of a string and return 32 lowercase hex characters, uppercased on
 * request, or null for null input. Md5Encryption and Md5ParseSign sort parameters by key, join
 * them as key=value& pairs, append a final access_token= or key= item, and return the uppercase
 * digest of that string.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.IO;
using System.Security.Cryptography;

namespace Printer.Template.Helper
{
    public static class Md5Util
    {
        /// <summary>
        /// Md5加密
        /// </summary>
        /// <param name="input"></param>
        /// <returns></returns>
        public static string Md5(string input, bool upperCase = false)
        {
            if (input == null)
            {
                return null;
            }

            // Use input string to calculate MD5 hash
            MD5 md5 = MD5.Create();
            // The string is hashed as UTF-8, so non-ASCII text gives a different digest than it
            // would under any other encoding.
            byte[] inputBytes = System.Text.Encoding.UTF8.GetBytes(input);
            byte[] hashBytes = md5.ComputeHash(inputBytes);

            // Convert the byte array to hexadecimal string
            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < hashBytes.Length; i++)
            {
                // Format "x2" writes each byte as two lowercase hex digits, e.g. 10 becomes 0a,
                // giving 32 characters for the 16-byte hash.
                sb.Append(hashBytes[i].ToString("x2"));
            }

            string result = sb.ToString();
            if (upperCase)
                result = result.ToUpper();
            return result;
        }



        /// <summary>
        /// Md5 加密
        /// </summary>
        /// <param name="input"></param>
        /// <param name="upperCase">字母是否大写默认值：false 小写</param>
        /// <returns></returns>
        public static string GetMD5WithString(string input, bool upperCase = false)
        {
            if (input == null)
            {
                return null;
            }

            // Same result as Md5; here the hash object is disposed by the using block.
            using (var md5 = new MD5CryptoServiceProvider())
            {
                // 字符串加密
                byte[] inputBytes = md5.ComputeHash(Encoding.UTF8.GetBytes(input));

                StringBuilder sb = new StringBuilder();
                for (int i = 0; i < inputBytes.Length; i++)
                {
                    sb.Append(inputBytes[i].ToString("x2"));
                }

                string result = sb.ToString();
                if (upperCase)
                    result = result.ToUpper();
                return result;
            }
        }

        /// <summary>
        /// MD5加密
        /// </summary>
        /// <param name="dic"></param>
        /// <param name="token"></param>
        /// <returns></returns>
        public static string Md5Encryption(Dictionary<string, string> dic, string token)
        {
            StringBuilder stringBuilder = new StringBuilder();
            // Sorting before joining makes the signature independent of the order in which entries
            // were added.
            dic = dic.OrderBy(a => a.Key).ToDictionary(o => o.Key, p => p.Value);
            foreach (KeyValuePair<string, string> item in dic)
            {
                // An entry with a null value is left out entirely, key included, whereas
                // Md5ParseSign keeps it as an empty value.
                if (item.Value != null)
                {
                    // For example, {b:"2", a:"1"} with token t joins to "a=1&b=2&access_token=t".
                    stringBuilder.Append(item.Key + "=" + item.Value + "&");
                }
            }
            // The token always comes last, after the trailing & of the final pair, and with an
            // empty dictionary it is the whole string.
            stringBuilder.Append("access_token=" + token);
            byte[] hashValue = MD5.Create().ComputeHash(Encoding.UTF8.GetBytes(stringBuilder.ToString()));
            StringBuilder builder = new StringBuilder();
            foreach (byte b in hashValue)
            {
                builder.Append(b.ToString("x2"));
            }
            return builder.ToString().ToUpper();
        }



        /// <summary>
        /// Md5加密解析字符串
        /// </summary>
        /// <param name="dic"></param>
        /// <param name="key"></param>
        /// <returns></returns>
        public static string Md5ParseSign(Dictionary<string, string> dic, string key)
        {
            // Every entry is kept; a null value becomes empty text, giving "k=&".
            var paramDic = dic.OrderBy(objDic => objDic.Key);
            StringBuilder builder = new StringBuilder();
            foreach (var item in paramDic)
            {
                var tempKey = item.Key;
                var tempValue = item.Value;

                builder.Append(tempKey + "=" + tempValue + "&");
            }
            // The key always closes the string, e.g. {a:"1"} with key k joins to "a=1&key=k"
            // before hashing.
            builder.Append("key=" + key);
            byte[] hash = MD5.Create().ComputeHash(Encoding.UTF8.GetBytes(builder.ToString()));
            StringBuilder sbuilder = new StringBuilder();
            foreach (var item in hash)
            {
                sbuilder.Append(item.ToString("x2"));
            }
            return sbuilder.ToString().ToUpper();
        }
    }
}
