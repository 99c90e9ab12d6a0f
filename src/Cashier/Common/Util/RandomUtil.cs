/*
 * Produces random digit and alphanumeric strings, bounded integers and hyphen-free GUID strings
 * from one shared Random instance seeded with a GUID hash. The public string methods feed a pool
 * builder that concatenates the chosen character classes and draws each position uniformly from
 * that pool.
 */
using System;
using System.Text;

namespace Cashier.Common.Util
{
    /// <summary>
    /// 随机数生成器
    /// </summary>
    public static class RandomUtil
    {
        /// <summary>
        /// 默认的静态Random随机数对象
        /// </summary>
        private static readonly System.Random _random = new System.Random(Guid.NewGuid().GetHashCode());

        /// <summary>
        /// 获取由数字和大小写字母组成的随机数
        /// </summary>
        /// <param name="length">长度</param>
        /// <returns>随机数</returns>
        public static string GetAlphaNumber(int length)
        {
            // The pool is 62 characters: 10 digits, 26 lowercase and 26 uppercase letters.
            return GetRandomString(length, true, true, true, false, "");
        }

        /// <summary>
        /// 获取指定长度的纯数字随机数
        /// </summary>
        /// <param name="length">长度</param>
        /// <returns>随机数</returns>
        public static string GetNumber(int length)
        {
            // The null customChars becomes an empty string inside GetRandomString; leading zeros
            // are possible, e.g. '0042'.
            return GetRandomString(length, true, false, false, false, null);
        }

        /// <summary>
        /// 获取指定min和max之间的随机整数
        /// </summary>
        /// <param name="minValueIncluded">最小(包括)</param>
        /// <param name="maxValueIncluded">最大(包括)</param>
        /// <returns>随机数</returns>
        public static int NextInt(int minValueIncluded, int maxValueIncluded)
        {
            // Random.Next excludes its upper bound, hence the +1: NextInt(1, 6) calls Next(1, 7)
            // and yields 1 to 6. NextInt(5, 4) becomes Next(5, 5), which returns 5.
            return _random.Next(minValueIncluded, maxValueIncluded + 1);
        }



        #region private
        /// <summary>
        /// 获取随机字符串
        /// </summary>
        /// <param name="length">长度</param>
        /// <param name="useNum">是否包含数字</param>
        /// <param name="useLowerAlpha">是否包含小写字母</param>
        /// <param name="useUpperAlpha">是否包含大写字母</param>
        /// <param name="useSpecial">是否包含特殊字符</param>
        /// <param name="customChars">自定义额外包含的自定义字符</param>
        /// <returns>随机字符串</returns>
        private static string GetRandomString(int length, bool useNum, bool useLowerAlpha, bool useUpperAlpha, bool useSpecial, string customChars)
        {
            StringBuilder sb = new StringBuilder();
            // Custom characters come first and duplicates are kept, so a character listed twice is
            // drawn twice as often.
            string charsWithCustom = customChars ?? "";
            if (useNum == true)
            {
                charsWithCustom += "0123456789"; //数字
            }
            if (useLowerAlpha == true)
            {
                charsWithCustom += "abcdefghijklmnopqrstuvwxyz"; //小写字母
            }
            if (useUpperAlpha == true)
            {
                charsWithCustom += "ABCDEFGHIJKLMNOPQRSTUVWXYZ"; //大写字母
            }
            if (useSpecial == true)
            {
                charsWithCustom += "!\"#$%&'()*+,-./:;<=>?@[\\]^_`{|}~"; //特殊字符
            }
            // A length of 0 or a negative length gives an empty string.
            for (int i = 0; i < length; i++)
            {
                string pickedChar = charsWithCustom.Substring(_random.Next(0, charsWithCustom.Length), 1);
                sb.Append(pickedChar);
            }
            return sb.ToString();
        }

        /// <summary>
        /// 获取随机Guid，并去掉中划线
        /// </summary>
        /// <returns>Guid</returns>
        public static string GetGuid()
        {
            // The 'N' format gives 32 hex digits with no hyphens or braces.
            return Guid.NewGuid().ToString("N");
        }
        #endregion
    }
}
