/*
 * Normalises a date-time string to yyyy-MM-dd HH:mm:ss, trying the compact yyyyMMddHHmmss form
 * first and falling back to a general parse.
 */
using System;
using System.Globalization;

namespace Order.Core.Extensions
{
    public static class StringExtensions
    {
        /// <summary>
        /// 判断是否为20240107180000 转换为2024-01-07 18:00:00
        /// </summary>
        /// <param name="ymdhms"></param>
        /// <returns></returns>
        public static string YMDHMSToReadable(this string ymdhms)
        {
            if (DateTime.TryParseExact(ymdhms, "yyyyMMddHHmmss", CultureInfo.InvariantCulture, DateTimeStyles.None, out var dateTime))
            {
                return dateTime.ToString("yyyy-MM-dd HH:mm:ss");
            }
            else if (DateTime.TryParse(ymdhms, out var date))
            {
                return date.ToString("yyyy-MM-dd HH:mm:ss");
            }
            else
            {
                throw new FormatException("无法识别的日期时间格式");
            }
        }
    }
}
