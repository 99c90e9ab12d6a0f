/*
 * Provides MD5 hex hashing of UTF-8 strings, plus three derived schemes: a device-bound password
 * hash and two signatures over key-sorted dictionaries. Each result is the 16-byte digest written
 * as 32 hex characters, lowercase unless uppercase is requested, and the two dictionary signatures
 * force it.
 */
using Cashier.Common.Global;
using System.Security.Cryptography;
using System.Text;

namespace Cashier.Infrastructure.Security
{
    public static class Md5Util
    {
        /// <summary>
        /// Returns null for null input, while an empty string still hashes to a full 32-character
        /// digest.
        /// </summary>
        public static string? Md5(string? input, bool upperCase = false)
        {
            if (input == null) return null;

            byte[] inputBytes = MD5.Create().ComputeHash(Encoding.UTF8.GetBytes(input));
            StringBuilder stringBuilder = new StringBuilder();
            foreach (byte inputByte in inputBytes)
            {
                // x2 writes each byte as two zero-padded lowercase hex digits, so 16 bytes always
                // give 32 characters.
                stringBuilder.Append(inputByte.ToString("x2"));
            }
            string result = stringBuilder.ToString();
            if (upperCase) result = result.ToUpper();
            return result;
        }

        /// <summary>
        /// 为用户密码计算密码字符串，不可逆运算
        /// </summary>
        /// <param name="input">密码原文参数</param>
        /// <param name="upperCase"></param>
        /// <returns></returns>
        public static string Md5ForPassword(string input,bool upperCase = false)
        {
            if (string.IsNullOrEmpty(input)) return "";
            // Hashes twice: the inner hex digest is suffixed with the current device id and hashed
            // again, so one password yields different results on different devices. upperCase
            // changes the outer input and therefore the digest itself, not only its letter case.
            // Empty or null input returns an empty string.
            return Md5(Md5(input, upperCase) + Cashier.Common.Global.Global.DeviceInfo.DeviceId, upperCase);
        }

        /// <summary>
        /// 32位MD5加密
        /// </summary>
        /// <param name="input"></param>
        /// <param name="upperCase">是否大写</param>
        /// <returns>返回32位加密串</returns>
        public static string? GetMD5WithString(string? input, bool upperCase = false)
        {
            // Gives the same output as Md5 for the same arguments, using MD5CryptoServiceProvider
            // instead of MD5.Create.
            if (input == null) return null;
            MD5CryptoServiceProvider md5crypto = new MD5CryptoServiceProvider();

            //将字符变为字节数组
            byte[] fromData = Encoding.UTF8.GetBytes(input);
            //计算出32位MD5值（128位二进制编码）
            byte[] targetData = md5crypto.ComputeHash(fromData);

            //将返回值转换为字符串
            StringBuilder stringBuilder = new StringBuilder();
            foreach (byte targetByte in targetData)
            {
                stringBuilder.Append(targetByte.ToString("x2"));
            }
            string result = stringBuilder.ToString();

            if (upperCase) result = result.ToUpper();
            return result;
        }

        /// <summary>
        /// MD5加密方法
        /// </summary>
        /// <param name="dic"></param>
        /// <param name="token"></param>
        /// <returns></returns>
        public static string Md5Encryption(Dictionary<string, string> dic, string token)
        {
            StringBuilder pairBuilder = new StringBuilder();
            //1.先对字典中key进行升序排序
            dic = dic.OrderBy(a => a.Key).ToDictionary(o => o.Key, p => p.Value);
            //2.对键值对进行拼接
            foreach (var pair in dic)
            {
                // Null values are skipped entirely, key included, and the token always comes last,
                // e.g. {b:2, a:1} with token t hashes a=1&b=2&access_token=t.
                if (pair.Value != null) pairBuilder.Append(pair.Key + "=" + pair.Value + "&");
            }
            //拼接token
            pairBuilder.Append("access_token=" + token);
            //3.对拼接后的字符串进行MD5加密
            //3.1创建MD5对象
            MD5 md5 = MD5.Create();
            byte[] inputBytes = Encoding.UTF8.GetBytes(pairBuilder.ToString());
            byte[] outputBytes = md5.ComputeHash(inputBytes);
            //3.2同一格式十六进制转化
            StringBuilder stringBuilder = new StringBuilder();
            foreach (byte outputByte in outputBytes)
            {
                stringBuilder.Append(outputByte.ToString("x2"));
            }
            // Both dictionary signatures return uppercase hex and have no case option.
            return stringBuilder.ToString().ToUpper();
        }

        /// <summary>
        /// 对Dictionary进行MD5签名
        /// </summary>
        /// <param name="dic"></param>
        /// <param name="key"></param>
        /// <returns></returns>
        public static string Md5ParseSign(Dictionary<string, string> dic, string key)
        {
            //1.先对字典key进行升序排序
            IOrderedEnumerable<KeyValuePair<string, string>> sortedDic = dic.OrderBy(objDic => objDic.Key);
            //2.对字典进行依次拼接
            StringBuilder sortedSb = new StringBuilder();
            foreach (KeyValuePair<string, string> kv in sortedDic)
            {
                string sKey = kv.Key;
                string sValue = kv.Value;
                // Unlike Md5Encryption, null values are kept and render as an empty value after
                // the equals sign; the string ends with key=<key>, so {a:1} with key k hashes
                // a=1&key=k.
                sortedSb.Append(sKey + "=" + sValue + "&");
            }
            sortedSb.Append("key=" + key);
            //3.进行MD5加密
            //3.1创建MD5对象
            MD5 md5 = MD5.Create();
            byte[] inputBytes = Encoding.UTF8.GetBytes(sortedSb.ToString());
            byte[] outputBytes = md5.ComputeHash(inputBytes);
            //3.2进行同一格式的16进制转化
            StringBuilder stringBuilder = new StringBuilder();
            foreach (byte outputByte in outputBytes)
            {
                stringBuilder.Append(outputByte.ToString("x2"));
            }
            return stringBuilder.ToString().ToUpper();
        }
    }
}
