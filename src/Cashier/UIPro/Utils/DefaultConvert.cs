/*
 * Holds 1970-01-01 reference values and converts full-width characters to their half-width forms;
 * Dto1970 is built from an unspecified-kind DateTime, so it carries the local offset.
 */
using System;

namespace Cashier.UIPro.Utils
{
    public class DefaultConvert
    {
        /// <summary>
        /// 1970.1.1日
        /// </summary>
        public static readonly DateTime Dt1970 = new DateTime(1970, 1, 1);

        /// <summary>
        /// 1970.1.1日-偏移量
        /// </summary>
        public static readonly DateTimeOffset Dto1970 = new DateTimeOffset(new DateTime(1970, 1, 1));

        public static string ToDBC(string str)
        {
            char[] chars = str.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                // U+3000 becomes an ASCII space, and U+FF01 to U+FF5E shift down by 65248; for
                // example, '１' (65297) becomes '1' (49). A null input throws at ToCharArray.
                if (chars[i] == 12288)
                {
                    chars[i] = (char)32;
                }
                else if (chars[i] > 65280 && chars[i] < 65375)
                {
                    chars[i] = (char)(chars[i] - 65248);
                }
            }
            return new string(chars);
        }

    }
}
