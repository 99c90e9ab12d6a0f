/*
 * Parses a "yyyy-MM-dd HH:mm:ss" timestamp and returns it as "yyyy/MM/dd" followed by a localized
 * weekday name in full-width parentheses.
 */
using System;
using System.Text;

using Shared.Language.Helper;

namespace Cashier.Common
{
    public static class CommonBusinessMethods
    {
        /// <summary>
        /// 转换时间为本地化格式文字
        /// </summary>
        /// <param name="time"></param>
        /// <returns></returns>
        public static string ConvertStringToLocalizeDate(string time)
        {
            // ParseExact throws on null or on any text that does not match this exact
            // seconds-precision pattern; there is no fallback value.
            var dateTime = DateTime.ParseExact(time, "yyyy-MM-dd HH:mm:ss", System.Globalization.CultureInfo.InvariantCulture);
            string[] dayOfWeekCn = new string[] { LocalizationHelper.GetString("周日"), LocalizationHelper.GetString("周一"), LocalizationHelper.GetString("周二"), LocalizationHelper.GetString("周三"), LocalizationHelper.GetString("周四"), LocalizationHelper.GetString("周五"), LocalizationHelper.GetString("周六") };
            // The array is ordered Sunday first because DayOfWeek numbers Sunday as 0, so a Monday
            // picks index 1.
            string dayOfWeek = dayOfWeekCn[(int)dateTime.DayOfWeek];
            return dateTime.ToString("yyyy/MM/dd") + "（" + dayOfWeek + "）";
        }
    }
}
