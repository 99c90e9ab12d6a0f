/*
 * Number helpers for validation, sign changes, fixed-scale rounding, percentages, decimal-place
 * counting, Base62 encoding and truncation to cents. RoundFixed builds a format such as "0.00",
 * formats the value with it and parses the text back, and the percent helpers round through it.
 */
using System;
using System.Text;
using System.Text.RegularExpressions;

namespace Shared.Util.Helper
{
    public static class NumberUtil
    {
        // Base62 字符集（0-9, A-Z, a-z）
        private static readonly char[] Base62Chars = "0123456789ABCDEFGHIJKLMNOPQRSTUVWXYZabcdefghijklmnopqrstuvwxyz".ToCharArray();


        /// <summary>
        /// 验证是否为数字 (整数或小数)
        /// </summary>
        public static bool IsDigit(string value)
        {
            // Both digit runs and the dot are optional, so "5.", ".5" and a lone sign or dot all
            // match; null or whitespace returns false.
            return  string.IsNullOrWhiteSpace(value) ? false : Regex.IsMatch(value,@"^[+-]?\d*[.]?\d*$");
        }
        /// <summary>
        /// 验证是否为整数
        /// </summary>
        public static bool IsInteger(string value)
        {
            return string.IsNullOrWhiteSpace(value) ? false : Regex.IsMatch(value, @"^[+-]?\d+$");
        }
        /// <summary>
        /// 验证是否为整数（条码秤）
        /// </summary>
        public static bool IsInteger(decimal value)
        {
            // True when the value has no fractional part: 3.00 is an integer, but -2.5 is not,
            // since its floor is -3.
            return Math.Floor(value) == value;
        }
        /// <summary>
        /// 验证是否为小数
        /// </summary>
        public static bool IsDecimals(decimal value)
        {
            return !IsInteger(value);
        }
        /// <summary>
        /// 取得数字的负值 
        /// eg:若为正取其相反値，若为负则返回原值
        /// </summary>
        public static decimal Negative(decimal value)
        {
            // Returns minus the absolute value: 5 gives -5, while -5 and 0 are returned unchanged.
            return value > 0 ? -value : value;
        }

        /// <summary>
        /// 取得数字的相反值
        /// </summary>
        public static decimal Opposite(decimal value)
        {
            return value * -1;
        }
        /// <summary>
        /// 小数点位数，采用四舍六入五成双
        /// </summary>
        /// <param name="value"></param>
        /// <param name="decimals"></param>
        /// <returns></returns>
        public static decimal RoundFixed(decimal value, int decimals)
        {
            string format = BuildScaleFixedFormat(decimals);
            return Convert.ToDecimal(value.ToString(format));
        }

        private static string BuildScaleFixedFormat(int decimals)
        {
            // Builds "0" for zero decimals and "0.000" for three; a negative count is refused.
            if (decimals < 0) throw new ArgumentOutOfRangeException("小数位数不能是负数");
            var sb = new StringBuilder();
            sb.Append("0");
            if (decimals > 0)
            {
                sb.Append(".");
                for (int i = 0; i < decimals; i++)
                {
                    sb.Append("0");
                }
            }
            return sb.ToString();
        }

        /// <summary>
        /// 将百分比转换成小数 保留4位小数
        /// </summary>
        /// <param name="percentage"></param>
        /// <returns></returns>
        public static Decimal ConvertPercentageToDecimal(Decimal percentage)
        {
            // Divides by 100 and keeps four places, so 12.3456 becomes 0.1235.
            return RoundFixed(percentage / 100, 4);
        }
        /// <summary>
        /// 计算占比(从0-100的Float)
        /// </summary>
        /// <param name="itemAmount"></param>
        /// <param name="totalAmount"></param>
        /// <returns></returns>
        public static string ComputePercentString(Decimal itemAmount, Decimal totalAmount)
        {
            // A zero total returns an empty string. The "###.00" format drops a leading zero, so 1
            // of 200 prints ".50%" while 1 of 4 prints "25.00%".
            return totalAmount == 0 ? "" : string.Format("{0:###.00}%", itemAmount / totalAmount * 100);
        }
        /// <summary>
        /// 计算占比（从0-1的Decimal）
        /// </summary>
        /// <param name="itemAmount"></param>
        /// <param name="totalAmount"></param>
        /// <returns></returns>
        public static decimal ComputePercent(Decimal itemAmount, Decimal totalAmount)
        {
            // Returns a 0–1 share with four places, so 1 of 3 gives 0.3333; a zero total gives 0.
            return totalAmount == 0 ? 0 : RoundFixed(itemAmount / totalAmount, 4);
        }

        public static int GetDecimalsCount(Decimal value)
        {
            // decimal keeps trailing zeros, so they are trimmed first: 1.2300 becomes "1.23" and
            // counts 2, while 100 has no dot and counts 0.
            string val = value.ToString().TrimEnd('0');
            int index = val.IndexOf(".");
            if (index <= -1) return 0;
            return val.Length - index - 1;
        }
        
        /// <summary>
        /// 将数字转换为 Base62 字符串
        /// </summary>
        public static string ToBase62(long value)
        {
            var stringBuilder = new StringBuilder();
            // Emits the least significant digit first and returns an empty string for zero or
            // negative input; 125 (2×62 + 1) gives "12".
            while (value > 0)
            {
                stringBuilder.Append(Base62Chars[value % 62]);
                value /= 62;
            }
            return stringBuilder.ToString();
        }

        public static decimal Floor2Money(this decimal number)
        {
            // Truncates toward zero to two places: 1.239 becomes 1.23 and -1.239 becomes -1.23.
            return Math.Truncate(number * 100) / 100;
        }
        public static decimal GetCountProductWeight(this decimal weight,int countDigits)
        {
            decimal weightg = weight;
            // A negative digit count returns the weight unchanged; otherwise the weight times 1000
            // is passed to ScaleByDigits.
            if (countDigits >= 0)//计重商品按参数位数处理
                weightg = (weight * 1000m).ScaleByDigits(countDigits);
            return weightg;
        }
    }
}
