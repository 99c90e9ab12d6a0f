/*
 * Supplies the current local time, millisecond-precision timestamp strings, and start/end ranges
 * for report queries: today, yesterday, the previous week and the previous month. All values come
 * from the machine's local clock. Each range ends one second before the next period begins, so the
 * end bound is inclusive to the second.
 */
using System;

namespace Cashier.Infrastructure.Helper
{
    public class DateTimeHelper
    {
        /// <summary>
        /// 获取本地时间的简化格式
        /// </summary>
        public static string GetDateTimeNowf()
        {
            return DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss fff");
        }

        public static DateTime GetDateTimeNow()
        {
            return DateTime.Now;
        }

        /// <summary>
        /// 时间简化格式
        /// </summary>
        public static string DateTimeToTimeNowf(DateTime dateTime)
        {
            return dateTime.ToString("yyyy-MM-dd HH:mm:ss fff");
        }
        #region 查询时间参数计算
        public static (DateTime? startTime, DateTime? endTime) GetToday()
        {
            DateTime? startTime = DateTime.Today;
            DateTime? endTime = DateTime.Today.AddDays(1).AddSeconds(-1);
            return (startTime, endTime);
        }

        public static (DateTime? startTime, DateTime? endTime) GetYesterday()
        {
            var startTime = DateTime.Today.AddDays(-1);
            var endTime = DateTime.Today.AddSeconds(-1);
            return (startTime, endTime);
        }

        public static (DateTime? startTime, DateTime? endTime) GetLastWeek()
        {
            // Turns DayOfWeek (Sunday = 0) into days since Monday: Monday gives 0 and Sunday gives
            // (0 + 6) % 7 = 6. The range therefore runs Monday through Sunday of the week before
            // the current one.
            var weekBeginDay = ((int)DateTime.Today.DayOfWeek + 6) % 7;
            var startTime = DateTime.Today.AddDays(-weekBeginDay - 7);
            var endTime = DateTime.Today.AddDays(-weekBeginDay).AddSeconds(-1);
            return (startTime, endTime);
        }

        public static (DateTime? startTime, DateTime? endTime) GetLastMonth()
        {
            var nowMonth = DateTime.Today.Month;
            var nowYear = DateTime.Today.Year;
            // Both bounds start from the first day of the current month. Subtracting a month and a
            // second rolls January back into the previous year.
            var startTime = new DateTime(nowYear, nowMonth, 1).AddMonths(-1);
            var endTime = new DateTime(nowYear, nowMonth, 1).AddSeconds(-1);
            return (startTime, endTime);
        }
        #endregion
    }
}
