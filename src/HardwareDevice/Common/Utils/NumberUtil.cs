/*
 * Rounds a decimal to a fixed number of places by formatting it with a zero-digit pattern and
 * parsing the text back.
 */
using System;
using System.Text;

namespace HardwareDevice.Common.Utils
{
    internal class NumberUtil
    {
        /// <summary>
        /// 生成精确到指定小数位的pattern，
        /// 例如：
        /// decimals=0时返回"0",
        /// decimals=1时返回"0.0",
        /// decimals=3时返回"0.000"
        /// </summary>
        /// <param name="decimals"></param>
        /// <returns></returns>
        /// <exception cref="ArgumentOutOfRangeException"></exception>
        private static string BuildScaleFixedFormat(int decimals)
        {
            if (decimals < 0)
            {
                throw new ArgumentOutOfRangeException("小数位数不能是负数");
            }

            StringBuilder pattern = new StringBuilder();
            pattern.Append("0");

            // With decimals = 0 the pattern stays "0", so the value rounds to a whole number.
            if (decimals > 0)
            {
                pattern.Append(".");
                for (int i = 0; i < decimals; i++)
                {
                    pattern.Append("0");
                }
            }

            return pattern.ToString();
        }


        public static decimal RoundFixed(decimal value, int decimals = 3)
        {
            // Custom numeric formatting rounds midpoints away from zero, so 1.2345 with 3 places
            // becomes "1.235" and then 1.235.
            string format = BuildScaleFixedFormat(decimals);
            // Both the formatting and the parse use the current culture, so the decimal separator
            // round-trips consistently.
            decimal weight = Convert.ToDecimal(value.ToString(format));
            return weight;
        }
    }
}
