/*
 * Converts money between fen (hundredths) and yuan and rounds decimals. The rounding helpers go
 * through strings in the current culture and parse them back, so a result that fails to parse
 * comes back as 0.
 */
using Cashier.Common.Util;
using System;

namespace Cashier.Infrastructure.Helper
{
    public class DecimalUtils
    {
        /// <summary>
        /// 将金额从分转换为元 
        /// </summary>
        public static decimal Fen2Yuan(object amount)
        {
            // Converts the value to decimal with StringUtils.GetDecimal, then divides by 100 in
            // the decimal overload: 1234 gives 12.34.
            return Fen2Yuan(StringUtils.GetDecimal(amount));
        }

        /// <summary>
        /// 将金额从分转换为元 
        /// </summary>
        public static decimal Fen2Yuan(decimal amount)
        {
            // 将商品价格从分转换为元
            return amount / 100;
        }

        /// <summary>
        /// 将金额从分转换为元  以字符串形式返回
        /// </summary>
        public static string Fen2YuanString(decimal amount)
        {
            return Fen2Yuan(amount).ToString();
        }

        /// <summary>
        /// 将金额（元）转分
        /// </summary>
        public static string Yuan2Fen(decimal amount)
        {
            // Convert.ToInt64 rounds a midpoint to the nearest even value, so 12.345 yuan becomes
            // 1234.5 and then 1234 fen.
            return Convert.ToInt64(amount * 100).ToString();
        }

        /// <summary>
        /// 将金额（元）转分   以int形式返回
        /// </summary>
        public static int Yuan2FenInt(decimal amount)
        {
            return (amount * 100).ToInt(0);
        }



        /// <summary>
        /// 格式化并保留最多3位小数
        /// </summary>
        public static decimal ToRound(decimal num)
        {
            return ToRound(num, 0);
        }
        /// <summary>
        /// 格式化并保留最多3位小数
        /// </summary>
        public static decimal ToRound(int num)
        {
            decimal _num = 0;
            decimal.TryParse(num.ToString(), out _num);
            return ToRound(_num);
        }

        /// <summary>
        /// 优惠券费率转换为可计算的job费率
        /// </summary>
        public static decimal Convert2CalculateRate(decimal num)
        {
            // A coupon rate of 6 becomes 0.06.
            return num / 100.0m;
        }

        /// <summary>
        /// 按指定位数四舍五入保留小数，位数为0时最多保留3位小数
        /// </summary>
        public static decimal ToRound(decimal num, int scale)
        {
            string decimalNumber = String.Empty;
            if (scale == 0)
            {
                // The "0.###" format rounds to at most three decimals and drops trailing zeros:
                // 1.23456 gives "1.235" and 2.500 gives "2.5".
                decimalNumber = num.ToString("0.###");
            }
            else
            {
                decimalNumber = Math.Round(num, scale, MidpointRounding.AwayFromZero).ToString();
                var pointIndex = decimalNumber.IndexOf(".");
                // If the rounded text has no point, or fewer than scale digits after it, the
                // original value is reformatted with F{scale} to pad it: 2.5 with scale 2 gives
                // "2.50". Otherwise the text is cut to exactly scale decimals, so 1.2345 rounds to
                // "1.23" and stays "1.23".
                if (pointIndex == -1 || decimalNumber.Length < pointIndex + scale + 1)
                {
                    decimalNumber = string.Format("{0:F" + scale.ToString() + "}", num);
                }
                else
                {
                    var cutLength = pointIndex;
                    if (scale != 0)
                    {
                        cutLength = pointIndex + scale + 1;
                    }
                    decimalNumber = decimalNumber.Substring(0, cutLength);
                }
            }

            decimal.TryParse(decimalNumber, out num);
            return num;
        }
    }
}
