/*
 * Converts between the order screens' "yyyy-MM-dd HH:mm:ss" time strings, DateTime values and
 * short Chinese display labels, always measured against the local clock. The two
 * FormatTodayOrOtherDay methods share one rule: they compare calendar days with today and label
 * the time as 前天, 昨天, 明天 or 后天, or print a month-day date. The other helpers return a millisecond
 * timestamp, the minutes since a time, the time left on a 7-day window, or the start or end of a
 * day relative to now.
 */
using Cashier.Common.Extens;
using Dapper;
using System;

namespace Order.Main.Business
{
    public static class DateTimeUtil
    {
        /// <summary>
        /// Input to ParseExact must match this pattern exactly, including the seconds, and
        /// GetNowMillSecondDateStr writes its output in the same pattern.
        /// </summary>
        private const string SIMPLE_FORMAT = "yyyy-MM-dd HH:mm:ss";
        /// <summary>
        /// 获取毫秒时间戳
        /// </summary>
        public static string GetTimeStampMilliseconds()
        {
            // The epoch is shifted to local time so that subtracting it from the local
            // DateTime.Now gives the milliseconds since the epoch.
            DateTime dtStart = TimeZone.CurrentTimeZone.ToLocalTime(new DateTime(1970, 1, 1));
            // TotalMilliseconds is a double, so the string uses current-culture number formatting.
            return (DateTime.Now - dtStart).TotalMilliseconds.ToString();
        }

        /// <summary>
        /// 计算时间差
        /// </summary>
        public static int CalculateTimeDifference(string timeString)
        {
            DateTime dateTime;
            // TryParse accepts any format the current culture can read, not just SIMPLE_FORMAT. A
            // string it cannot parse returns 0, the same as a time that is less than a minute old.
            if (DateTime.TryParse(timeString, out dateTime))
            {
                TimeSpan timeDifference = DateTime.Now - dateTime;
                // The cast truncates partial minutes, so 90 seconds gives 1. A time in the future
                // gives a negative count.
                return (int)timeDifference.TotalMinutes;
            }
            return 0; // 或其他表示错误的值
        }

        /// <summary>
        /// 显示产生时间
        /// </summary>
        /// <param name="timeStr"></param>
        /// <returns></returns>
        public static string FormatTodayOrOtherDay(string timeStr)
        {
            // Null, empty and whitespace-only input all give an empty label, so ParseExact never
            // sees blank input.
            if (string.IsNullOrWhiteSpace(timeStr))
                return "";

            try
            {
                DateTime targetDateTime = DateTime.ParseExact(timeStr, SIMPLE_FORMAT, System.Globalization.CultureInfo.InvariantCulture);
                DateTime today = DateTime.Today;
                // Only calendar dates are compared, so 23:59 yesterday and 00:01 today are one day
                // apart whatever the gap in hours.
                int dayDifference = (targetDateTime.Date - today).Days;

                // 时间格式：24小时制
                string timeFormat = "HH:mm";
                string result;

                // 根据日期差异选择显示格式
                switch (dayDifference)
                {
                    // A time of 14:30 today shows as "14:30". The same time one day ahead shows as
                    // "明天 14:30", and three or more days either way shows as "MM-dd 14:30".
                    case 0:
                        result = targetDateTime.ToString(timeFormat);
                        break;
                    case 1:
                        result = $"明天 {targetDateTime.ToString(timeFormat)}";
                        break;
                    case 2:
                        result = $"后天 {targetDateTime.ToString(timeFormat)}";
                        break;
                    case -1:
                        result = $"昨天 {targetDateTime.ToString(timeFormat)}";
                        break;
                    case -2:
                        result = $"前天 {targetDateTime.ToString(timeFormat)}";
                        break;
                    default:
                        result = targetDateTime.ToString("MM-dd HH:mm");
                        break;
                }
                return result;
            }
            catch (FormatException)
            {
                // 如果输入的字符串无法解析为DateTime，则返回原始字符串
                return timeStr;
            }
        }


        /// <summary>
        /// 拿到今天或者明天，再加上星期
        /// </summary>
        /// <returns></returns>
        public static string FormatTodayOrOtherDayDetail(string timeStr)
        {
            // Whitespace-only input passes this check, fails in ParseExact and comes back
            // unchanged from the catch.
            if (string.IsNullOrEmpty(timeStr))
            {
                return "";
            }
            try
            {
                DateTime targetDateTime = DateTime.ParseExact(timeStr, SIMPLE_FORMAT, System.Globalization.CultureInfo.InvariantCulture);
                DateTime today = DateTime.Today;
                TimeSpan difference = targetDateTime.Date - today;
                // Both operands are midnight values, so TotalDays is a whole number and the cast
                // loses nothing.
                int dayDifference = (int)difference.TotalDays;

                // 时间格式：24小时制
                string timeFormat = "HH:mm";
                string formattedTime = targetDateTime.ToString(timeFormat);

                // 获取星期几
                string[] weekdays = { "周日", "周一", "周二", "周三", "周四", "周五", "周六" };
                // DayOfWeek counts from Sunday as 0, which matches the order of the weekdays
                // array.
                int weekdayIndex = (int)targetDateTime.DayOfWeek;
                string weekday = weekdays[weekdayIndex];

                // 根据日期差异选择显示格式
                if (dayDifference == 0)
                {
                    // Today's times get no weekday. Every other day gets the weekday in
                    // parentheses, for example "昨天(周一) 09:05".
                    return formattedTime;
                }
                else
                {
                    string dayPrefix = "";
                    if (dayDifference == 1)
                    {
                        dayPrefix = "明天";
                    }
                    else if (dayDifference == 2)
                    {
                        dayPrefix = "后天";
                    }
                    else if (dayDifference == -1)
                    {
                        dayPrefix = "昨天";
                    }
                    else if (dayDifference == -2)
                    {
                        dayPrefix = "前天";
                    }
                    else
                    {
                        return targetDateTime.ToString("MM-dd") + "(" + weekday + ") " + formattedTime;
                    }
                    return dayPrefix + "(" + weekday + ") " + formattedTime;
                }
            }
            catch (FormatException ex)
            {
                Console.WriteLine(ex.ToString());
                // 如果输入的字符串无法解析为DateTime，则返回原始字符串
                return timeStr;
            }
        }

        /// <summary>
        /// 获取接单时间+7天
        /// 获取退款的超时退款
        /// </summary>
        /// <returns></returns>
        public static string GetExpiraTime(string orderTime)
        {
            // There is no try block here, so an orderTime that doesn't match SIMPLE_FORMAT throws
            // FormatException to the caller.
            DateTime targetDateTime = DateTime.ParseExact(orderTime, SIMPLE_FORMAT, System.Globalization.CultureInfo.InvariantCulture);
            int dayNum = 7;
            // 使用AddDays方法增加7天
            DateTime futureDateTime = targetDateTime.AddDays(dayNum);
            // For an order placed 2 days 3 hours ago, 4 days 21 hours remain and the result is
            // "4天21小时0分". After the 7 days have passed, every part is negative or zero.
            TimeSpan difference = futureDateTime - DateTime.Now;
            return $"{difference.Days}天{difference.Hours}小时{difference.Minutes}分";
        }


        /// <summary>
        /// 获取当前时间前多少个小时的时间字符串
        /// </summary>
        /// <param name="hour"></param>
        /// <returns></returns>
        public static string GetNowMillSecondDateStr(int hour)
        {
            // hour is subtracted, so 48 gives the time two days ago and a negative value gives a
            // future time.
            DateTime twoDaysAgo = DateTime.Now.AddHours(-hour);

            return twoDaysAgo.ToString(SIMPLE_FORMAT);
        }

        /// <summary>
        /// 获取当前时间对应的指定类型时间
        /// </summary>
        /// <param name="type"></param>
        /// <param name="isEnd"></param>
        /// <returns></returns>
        public static string GetTimeType(int type, bool isEnd)
        {
            DateTime now = DateTime.Now;
            DateTime result;

            // Types 2, 0 and any unlisted value fall to default and give today.
            switch (type)
            {
                case 1:
                    result = now.AddDays(-1); // 昨天
                    break;
                case 3:
                    result = now.AddDays(1); // 明天
                    break;
                case 4:
                    result = now.AddDays(2); // 后天
                    break;
                case 5:
                    result = now.AddDays(-2); // 前天
                    break;
                case 6:
                    result = now.AddDays(-29); // 近29天
                    break;
                case 7:
                    result = now.AddDays(30); // 30天后
                    break;
                default:
                    result = now; // 今天
                    break;
            }

            // 设置为当天的最后一刻或第一刻
            if (isEnd)
            {
                // Rebuilding the value from its date parts sets the time to 23:59:59.999 or
                // 00:00:00.000, giving inclusive bounds for a day range.
                result = new DateTime(result.Year, result.Month, result.Day, 23, 59, 59, 999);
            }
            else
            {
                result = new DateTime(result.Year, result.Month, result.Day, 0, 0, 0, 0);
            }

            return result.ToDateTimeString();
        }
    }
}
