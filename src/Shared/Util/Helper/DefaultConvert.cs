/*
 * Holds two 1970-01-01 midnight values and converts full-width characters in a string to their
 * half-width ASCII forms.
 */
using System;


namespace Shared.Util.Helper
{
    public class DefaultConvert
    {
        public static readonly DateTime Dt1970 = new DateTime(1970, 1, 1);
        public static readonly DateTimeOffset Dto1970 = new DateTimeOffset(new DateTime(1970, 1, 1));

        /// <summary>
        /// 转半角的函数(DBC case)
        /// </summary>
        /// <param name="str">任意字符串</param>
        /// <returns>半角字符串</returns>
        public static string ToDBC(string str)
        {
            char[] chars = str.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                if (chars[i] == 12288)
                {
                    chars[i] = (char)32;
                    continue;
                }
                // Code points 65281–65374 are the Unicode full-width forms of ASCII 33–126, so
                // subtracting 65248 maps 65313 'Ａ' to 65 'A'; 12288, the ideographic space, became
                // ASCII space above.
                if (chars[i] > 65280 && chars[i] < 65375)
                    chars[i] = (char)(chars[i] - 65248);
            }
            return new string(chars);
        }

    }
}
