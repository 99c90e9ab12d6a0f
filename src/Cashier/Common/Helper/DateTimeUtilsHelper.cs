/*
 * Computes date ranges, lists of days and months, and licence-style activation states. The first
 * three methods map a DateType to a start and end time, but with different meanings.
 * StartToEndTime and GetStartToEndTimeByDateTime use the calendar week and month, while
 * GetStartToEndTime uses rolling 7-day and 30-day windows ending today. The activation methods
 * measure the time left until an expiry string against GetCurrentTime. GetCurrentTime works from a
 * synchronised start point and tick counts kept in GlobalData, falling back to DateTime.Now if
 * that fails.
 */
using Cashier.Common.Enums;
using Cashier.Common.Global;
using System.Globalization;

namespace Cashier.Common.Helper
{
    public class DateTimeUtilsHelper
    {
        /// <summary>
        /// The exact format GetNaturalMonthsByStr accepts; any other string there yields an empty
        /// list.
        /// </summary>
        private const string SIMPLE_FORMAT = "yyyy-MM-dd HH:mm:ss";

        /// <summary>
        /// 获取开始时间/结束时间
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public static Tuple<string, string> StartToEndTime(DateType value)
        {
            // The result is formatted into whole-day strings at the end, so the time of day is
            // dropped.
            DateTime dtNow = DateTime.Now;
            DateTime startTime = dtNow;
            DateTime endTime = dtNow;
            var days = DateTime.DaysInMonth(dtNow.Date.Year, dtNow.Date.Month);
            try
            {
                switch (value)
                {
                    case DateType.Yesterday: // 昨日 = 开始时间和结束时间都是昨日
                        startTime = dtNow.AddDays(-1);
                        endTime = dtNow.AddDays(-1);
                        break;
                    case DateType.Week: //周：开始时间为本周一，结束时间为本周日
                        // Sunday (DayOfWeek 0) is treated as day 7 so weeks run Monday to Sunday.
                        // Example: on a Wednesday (3) this subtracts 3 − 1 = 2 days, giving Monday
                        // at midnight; on a Sunday it subtracts 6.
                        startTime = dtNow.Date.AddDays(-((int)(dtNow.DayOfWeek == 0 ? 7 : (int)dtNow.DayOfWeek) - 1));
                        // Seven days after Monday midnight minus one second is Sunday 23:59:59.
                        endTime = startTime.AddDays(7).AddSeconds(-1);
                        break;
                    case DateType.Month: // 本月
                        // Moves back to day 1 of the current month; the end stays at now, so the
                        // range is the month so far, ending today.
                        startTime = dtNow.AddDays(1 - dtNow.Day);
                        break;
                    case DateType.Today: // 日
                        break;
                    default:
                        break;
                }

            }
            catch (Exception ex)
            {
                // Any exception yields null instead of a tuple, so callers have to handle null.
                return null;
            }
           



            // Start becomes 00:00:00 and end 23:59:59 of their dates, so Yesterday covers all of
            // yesterday and Today all of today.
            return Tuple.Create(startTime.ToString("yyyy-MM-dd 00:00:00"), endTime.ToString("yyyy-MM-dd 23:59:59"));
        }


        public static Tuple<DateTime, DateTime> GetStartToEndTimeByDateTime(DateType value)
        {
            // Same selection as StartToEndTime, but it returns DateTime values that keep the
            // current time of day; only Week snaps the start to midnight.
            DateTime dtNow = DateTime.Now;
            DateTime startTime = dtNow;
            DateTime endTime = dtNow;
            var days = DateTime.DaysInMonth(dtNow.Date.Year, dtNow.Date.Month);
            try
            {
                switch (value)
                {
                    case DateType.Yesterday: // 昨日 = 开始时间和结束时间都是昨日
                        startTime = dtNow.AddDays(-1);
                        endTime = dtNow.AddDays(-1);
                        break;
                    case DateType.Week: //周：开始时间为本周一，结束时间为本周日
                        startTime = dtNow.Date.AddDays(-((int)(dtNow.DayOfWeek == 0 ? 7 : (int)dtNow.DayOfWeek) - 1));
                        endTime = startTime.AddDays(7).AddSeconds(-1);
                        break;
                    case DateType.Month: // 本月
                        startTime = dtNow.AddDays(1 - dtNow.Day);
                        // Lands on the last day of the month at the same clock time. Example: on
                        // day 15 of a 30-day month at 10:00, start is day 1 at 10:00 and end is
                        // day 1 + 29 = day 30 at 10:00.
                        endTime = startTime.AddDays(days - 1);
                        break;
                    case DateType.Today: // 日
                        break;
                    default:
                        break;
                }

            }
            catch (Exception ex)
            {
                return null;
            }

            // Null on exception, as in the string version.
            return Tuple.Create(startTime, endTime);
        }

        /// <summary>
        /// 根据筛选类型的开始/结束时间
        /// </summary>
        /// <param name="value">null时默认为今日</param>
        /// <returns></returns>
        public static Tuple<DateTime, DateTime> GetStartToEndTime(DateType? value)
        {
            DateTime startTime, endTime;

            // The default end is the last second of today; only Yesterday overrides it.
            endTime = DateTime.Today.AddDays(1).AddSeconds(-1);

            if (value != null)
            {
                switch (value)
                {
                    case DateType.Today:
                        startTime = DateTime.Today;
                        break;
                    case DateType.Yesterday:
                        startTime = DateTime.Today.AddDays(-1);
                        // Yesterday runs from its own midnight to 23:59:59 of that same day.
                        endTime = DateTime.Today.AddSeconds(-1);
                        break;
                    case DateType.Week:
                        startTime = DateTime.Today.AddDays(-6); // 最近7天：今天 + 往前推6天 = 共7天
                        break;
                    case DateType.Month:
                        startTime = DateTime.Today.AddDays(-29); // 最近30天：今天 + 往前推29天 = 共30天
                        break;
                    case DateType.Custom:
                        // 自定义时间，默认为今日
                        startTime = DateTime.Today;
                        break;
                    default:
                        startTime = DateTime.Today;
                        break;
                }
            }
            else // 若筛选类型值为null,默认为今日
            {
                startTime = DateTime.Today;
            }
            // Every branch starts at a midnight, so the range covers whole days.
            return Tuple.Create(startTime, endTime);
        }

        /// <summary>
        /// 获取日期范围内每天的时间字符串列表
        /// </summary>
        /// <param name="startDate">开始时间</param>
        /// <param name="endDate">结束时间</param>
        /// <param name="toStringStr">日期格式</param>
        /// <param name="displayInterval">显示间隔：1=每天显示，7=每周显示，15=每半月显示</param>
        /// <returns>时间字符串列表</returns>
        public static List<string> GetDateRangeStrings(DateTime startDate, DateTime endDate, string toStringStr = "yyyy-MM-dd", int displayInterval = 1)
        {
            var dateStrings = new List<string>();
            
            // A start after the end gives an empty list; this check uses full times, while the
            // loop compares dates only.
            if (startDate > endDate)
                return dateStrings;

            // Steps displayInterval days from the start date. With interval 7 over days 1 to 20
            // the list holds days 1, 8 and 15, so the end date appears only if it falls on a step.
            for (var date = startDate.Date; date <= endDate.Date; date = date.AddDays(displayInterval))
            {
                dateStrings.Add(date.ToString(toStringStr));
            }
            
            return dateStrings;
        }

        /// <summary>
        /// 计算两个时间之间相差的天数（含首尾两天）
        /// </summary>
        /// <param name="startTimeStr">开始时间</param>
        /// <param name="endTimeStr">结束时间</param>
        /// <returns>相差的天数（如果开始和结束时间相同，返回1）</returns>
        public static int GetTotalDays(string startTimeStr, string endTimeStr)
        {
            // Parsing follows the current culture; if either string fails to parse, an
            // ArgumentException is thrown.
            if (!DateTime.TryParse(startTimeStr, out DateTime startTime) || !DateTime.TryParse(endTimeStr, out DateTime endTime))
            {
                throw new ArgumentException("时间格式不正确");
            }

            // The time of day is dropped so only calendar days count: 23:00 on one day to 01:00
            // the next gives 2.
            startTime = startTime.Date; 
            endTime = endTime.Date;

            if (startTime > endTime)
            {
                throw new ArgumentException("开始时间不能大于结束时间");
            }

            TimeSpan timeSpan = endTime - startTime; // 计算时间间隔
            // Adding 1 makes the count include both end days, so equal dates give 1.
            int totalDays = timeSpan.Days + 1; // 相差的天数

            return totalDays;
        }

        /// <summary>
        /// [业务标准] 获取两个时间之间的自然月列表
        /// </summary>
        /// <param name="startDate">开始日期</param>
        /// <param name="endDate">结束日期</param>
        /// <returns>自然月字符串列表（yyyy-MM格式）</returns>
        public static List<string> GetNaturalMonths(DateTime startDate, DateTime endDate)
        {
            // A start after the end returns an empty list; only year and month matter, so two
            // dates in the same month give one entry.
            if (startDate > endDate)
                return new List<string>(0);

            //开始年月份确定相减后的个数
            var totalMonthsStrs = new List<string>(Math.Max((endDate.Year - startDate.Year) * 12 + (endDate.Month - startDate.Month) + 1, 1));

            var year = startDate.Year;
            var month = startDate.Month;

            // 按时间逐月添加至集合
            while (year < endDate.Year || (year == endDate.Year && month <= endDate.Month))
            {
                // Pads single-digit months to two digits so every entry has the yyyy-MM shape.
                var monthstr = month < 10 ? $"{"0"}{month}" : month.ToString();
                totalMonthsStrs.Add($"{year}-{monthstr}");

                if (month == 12)
                {
                    year++;
                    month = 1;
                }
                else
                {
                    month++;
                }
            }

            return totalMonthsStrs;
        }

        /// <summary>
        /// 获取两个时间之间的自然月列表重载
        /// </summary>
        /// <param name="startDate">开始时间</param>
        /// <param name="endDate">结束时间</param>
        /// <returns></returns>
        public static List<string> GetNaturalMonthsByStr(string startDate, string endDate)
        {
            if (string.IsNullOrWhiteSpace(startDate) || string.IsNullOrWhiteSpace(endDate))
            {
                return new List<string>();
            }

            // A null provider means the current culture's format info; parsing is exact, so a date
            // without its time part is rejected.
            if (!DateTime.TryParseExact(startDate, SIMPLE_FORMAT, null, DateTimeStyles.None, out DateTime startTime))
            {
                return new List<string>();
            }

            if (!DateTime.TryParseExact(endDate, SIMPLE_FORMAT, null, DateTimeStyles.None, out DateTime endTime))
            {
                return new List<string>();
            }

            return GetNaturalMonths(startTime, endTime);
        }


        /// <summary>
        /// 获取激活状态
        /// </summary>
        /// <param name="expirationDate"></param>
        /// <returns></returns>
        public static ActivationStatus GetActivationStatus(string expirationDate)
        {
            // Empty or unparseable expiry text leaves the status at NotActive.
            var today = ActivationStatus.NotActive;
            if (string.IsNullOrEmpty(expirationDate)) return today;

            if (DateTime.TryParse(expirationDate, out DateTime expireDateTime))
            {
                // Remaining time is taken against GetCurrentTime, the tick-based clock, rather
                // than DateTime.Now directly.
                TimeSpan remaining = expireDateTime - GetCurrentTime();

                if (remaining <= TimeSpan.Zero)
                {
                    today = ActivationStatus.Expired;
                }
                else if (remaining.TotalDays >= 1)
                {
                    // 跨天：向上取整，剩余 15.5 天返回 16
                    int daysLeft = (int)Math.Ceiling(remaining.TotalDays);

                    // Thresholds apply to rounded-up days. Example: 6.2 days rounds to 7 and gives
                    // TrialPeriod15Day, and 14.5 rounds to 15 and gives Active; under one whole
                    // day the branch below is taken instead.
                    if (daysLeft < 7)
                        today = ActivationStatus.ExpiringSoon7Day;
                    else if (daysLeft < 15)
                        today = ActivationStatus.TrialPeriod15Day;
                    else
                        today = ActivationStatus.Active;
                }
                else
                {
                    // 当天到期
                    today = ActivationStatus.TrialPeriodOneDay;
                }
            }
            return today;
        }

        /// <summary>
        /// 获取激活状态
        /// </summary>
        /// <param name="expirationDate"></param>
        /// <returns></returns>
        public static (ActivationStatus,string) GetActivationStatusDay(string expirationDate)
        {
            var today = ActivationStatus.NotActive;
            // The remaining-time text is "0" when not active or expired, a whole day count when at
            // least a day is left, and HH:mm:ss within the last day.
            string residueDay = "0";
            if (string.IsNullOrEmpty(expirationDate)) return (today, residueDay);

            if (DateTime.TryParse(expirationDate, out DateTime expireDateTime))
            {
                TimeSpan remaining = expireDateTime - GetCurrentTime();

                if (remaining <= TimeSpan.Zero)
                {
                    today = ActivationStatus.Expired;
                    residueDay = "0";
                }
                else if (remaining.TotalDays >= 1)
                {
                    // 跨天：向上取整，剩余 15.5 天返回 16
                    int daysLeft = (int)Math.Ceiling(remaining.TotalDays);

                    if (daysLeft < 7)
                        today = ActivationStatus.ExpiringSoon7Day;
                    else if (daysLeft < 15)
                        today = ActivationStatus.TrialPeriod15Day;
                    else
                        today = ActivationStatus.Active;

                    // Uses the same rounded-up figure as the status, for example "16" for 15.5
                    // days.
                    residueDay =daysLeft.ToString();
                }
                else
                {
                    // 当天到期
                    today = ActivationStatus.TrialPeriodOneDay;

                    // Remaining time is under a day here, so Hours is 0–23. Example: 5 h 3 min 9 s
                    // reads "05:03:09".
                    residueDay = $"{remaining.Hours:D2}:{remaining.Minutes:D2}:{remaining.Seconds:D2}";
                }
            }
            return (today,residueDay);
        }

        #region 标准时间方案 (20000109)

        /// <summary>
        /// Current time is CheckStartDateTime plus TotalAccumulatedMs plus the milliseconds that
        /// have passed since LastSyncTickCount.
        /// </summary>
        public static DateTime GetCurrentTime()
        {
            try
            {
                // 1. 获取自同步以来的经过时间
                int currentTick = Environment.TickCount;
                // Example: with the last sync at int.MaxValue − 100 and the current tick at
                // int.MinValue + 99, the int subtraction wraps and gives 200. The result is
                // correct only while the real gap stays below the uint range of about 49.7 days.
                uint delta = (uint)(currentTick - GlobalData.LastSyncTickCount); // uint 转换处理 49 天溢出

                // 2. 累加已记录的毫秒数
                ulong totalMs = GlobalData.TotalAccumulatedMs + delta;

                // 3. 基于同步起点计算当前时间
                return GlobalData.CheckStartDateTime.AddMilliseconds(totalMs);
            }
            catch
            {
                // 容错保护：如果配置未初始化，降级到系统时间
                return DateTime.Now;
            }
        }

        #endregion 
    }
}
