/*
 * Format strings and DateTime extension methods for the date and time text used across the
 * cashier, including Unix millisecond timestamps. Most methods use the current culture.
 * DateToString is the exception and uses the invariant culture.
 */
using System;
using System.Globalization;
using System.Text.RegularExpressions;

namespace Cashier.Common.Extens
{
    public static class DateTimeExtensions {
        public const string DATE_FORMAT = "yyyy-MM-dd";
        /// <summary>
        /// The slashes are quoted so they always appear as '/'. An unquoted '/' would be replaced
        /// by the current culture's date separator.
        /// </summary>
        public const string SlashDateFormat = "yyyy'/'MM'/'dd";
        public const string COMPACT_DATE_FORMAT = "yyyyMMdd";
        /// <summary>
        /// An unquoted ':' in a format is the culture's time separator, so methods that use this
        /// format with the current culture can show a different character.
        /// </summary>
        public const string DATE_TIME_FORMAT = "yyyy-MM-dd HH:mm:ss";
        public const string TimeFormat = "HH:mm:ss";
        /// <summary>
        /// Gives hour, day of month, seconds and milliseconds, nine digits in all. For example,
        /// 14:05:09.123 on the 7th gives "140709123". Minutes, month and year are not included.
        /// </summary>
        public const string AllinPay_DATE_FORMAT = "HHddssfff";
        public const string MIVEDOR_DATE_FORMAT = "yyyyMMddHHmmss";

       
        public static string ToDateString(this DateTime dateTime) {
            return dateTime.ToString(DATE_FORMAT);
        }

        public static string ToCompactDateString(this DateTime dateTime) {
            return dateTime.ToString(COMPACT_DATE_FORMAT);
        }

        public static string ToSlashDateString(this DateTime dateTime)
        {
            return dateTime.ToString(SlashDateFormat);
        }

        public static string ToAllinPayDateString(this DateTime dateTime) {
            return dateTime.ToString(AllinPay_DATE_FORMAT);
        }

        public static string ToDateTimeString(this DateTime dateTime) {
            return dateTime.ToString(DATE_TIME_FORMAT);
        }

        /// <summary>
        /// Same output as ToDateTimeString, since both use DATE_TIME_FORMAT with the current
        /// culture.
        /// </summary>
        public static string ToFormattedDateTimeString(this DateTime dateTime)
        {
            return dateTime.ToString(DATE_TIME_FORMAT);
        }
        public static string ToTimeString(this DateTime dateTime)
        {
            return dateTime.ToString(TimeFormat);
        }

        public static long ToUnixTimestamp(this DateTime dateTime) {
            // Local and Unspecified values are read with the local offset, and Utc values with
            // offset zero. Milliseconds since 1970-01-01 UTC are returned.
            return new DateTimeOffset(dateTime).ToUnixTimeMilliseconds();
        }

        public static string ToDateTimeByUnixTime(this long timestamp) {
            // .DateTime gives the UTC clock time with Kind Unspecified, which ToLocalTime treats
            // as UTC. For example, 0 in a UTC+8 zone gives "1970-01-01 08:00:00".
            var time = DateTimeOffset.FromUnixTimeMilliseconds(timestamp).DateTime;
            return time.ToLocalTime().ToDateTimeString();
        }

        #region help
        /// <summary>
        /// 格式化时间
        /// </summary>
        /// <param name="dt">时间日期</param>
        /// <returns></returns>
        public static string FormatyyyyMMddHHmmss(this DateTime dt)
        {
            // Formats the given dt.
            var formatted = dt.ToString(MIVEDOR_DATE_FORMAT);
            // Fourteen characters is the length of "yyyyMMddHHmmss" when every field comes out as
            // plain digits.
            if (formatted.Length <= 14)
            {
                // 小于等于14说明正常
                return formatted;
            }
            // Any output longer than that keeps only its digit characters, removing separators or
            // other text added by the culture.
            return Regex.Replace(formatted, "[^\\d]*", "");
        }

        /// <summary>
        /// Returns dt's date in yyyy-MM-dd form.
        /// </summary>
        public static string yyyyMMdd(this DateTime dt)
        {
            return dt.ToString(DATE_FORMAT);
        }
        public static string DateToString(this DateTime dt, string format = DATE_TIME_FORMAT)
        {
            // The invariant culture fixes ':' and '/' and the Gregorian calendar, so the output
            // does not change with the machine's regional settings.
            return dt.ToString(format, CultureInfo.InvariantCulture);
        }

        #endregion
    }
}
