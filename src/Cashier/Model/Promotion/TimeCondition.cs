/*
 * Describes when a promotion is active: an overall day range, a weekly or monthly cycle,
 * time-of-day ranges, excluded dates and a holiday flag. Time-of-day and date bounds are kept as
 * strings and the day range as nullable longs, so any comparison needs parsing in the calling
 * code.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;

namespace Cashier.Model.Promotion
{
    /// <summary>
    /// TimeRanges exists both here and on TimeCycle, so time-of-day windows can arrive at either
    /// level.
    /// </summary>
    public class TimeCondition
    {
        /// <summary>
        /// 优惠活动时间范围限制
        /// </summary>
        [JsonProperty("dayRange")]
        public DayRange DayRange { get; set; }

        /// <summary>
        /// TimeLabel has no initializer and defaults to false when absent.
        /// </summary>
        [JsonProperty("timeLabel")]
        public bool TimeLabel { get; set; }

        /// <summary>
        /// 优惠活动每周生效时间（天？）
        /// </summary>
        [JsonProperty("cycle")]
        public TimeCycle Cycle { get; set; }

        /// <summary>
        /// 假日 true:表示在法定假日不生效
        /// </summary>
        [JsonProperty("holidayDisable")]
        public bool HolidayDisable { get; set; }

        /// <summary>
        /// 不是权益使用时间
        /// </summary>
        [JsonProperty("exeTimeType")]
        public int? ExeTimeType { get; set; }

        /// <summary>
        /// When the JSON omits this key, the description stays "-" rather than null.
        /// </summary>
        [JsonProperty("exeTimeTypeDesc")]
        public string ExeTimeTypeDesc { get; set; } = "-";

        /// <summary>
        /// 优惠活动生效周期
        /// </summary>
        [JsonProperty("timeRanges")]
        public List<TimeRange> TimeRanges { get; set; } = new List<TimeRange>();

        /// <summary>
        /// 活动设置开始时间和结束时间和 cycle 只能取其一
        /// </summary>
        [JsonProperty("excludeDates")]
        public List<DateRange> ExcludeDates { get; set; } = new List<DateRange>();
    }
    /// <summary>
    /// StartTime and EndTime are nullable, so a missing bound stays null rather than 0. As 13-digit
    /// timestamps they count milliseconds, so one second adds 1000.
    /// </summary>
    public class DayRange
    {
        [JsonProperty("type")]
        public string Type { get; set; }

        /// <summary>
        /// 优惠活动开始日期
        /// 13位时间戳
        /// </summary>
        [JsonProperty("startTime")]
        public long? StartTime { get; set; }

        /// <summary>
        /// 优惠活动结束日期
        /// 13位时间戳
        /// </summary>
        [JsonProperty("endTime")]
        public long? EndTime { get; set; }
    }
    public class TimeCycle
    {
        /// <summary>
        /// 优惠活动周期类型 WEEKLY,MONTHLY
        /// </summary>
        [JsonProperty("type")]
        public string Type { get; set; }

        /// <summary>
        /// 优惠活动每周生效时间（天？）
        /// </summary>
        [JsonProperty("daysOfWeek")]
        public List<string> DaysOfWeek { get; set; } = new List<string>();

        /// <summary>
        /// Days are held as strings, so a day number arrives as text, not as an int.
        /// </summary>
        [JsonProperty("daysOfMonth")]
        public List<string> DaysOfMonth { get; set; } = new List<string>();

        /// <summary>
        /// 优惠活动生效周期
        /// </summary>
        [JsonProperty("timeRanges")]
        public List<TimeRange> TimeRanges { get; set; } = new List<TimeRange>();
    }
    public class TimeRange
    {
        /// <summary>
        /// 优惠活动生效开始时间
        /// </summary>
        [JsonProperty("start")]
        public string Start { get; set; }

        /// <summary>
        /// 优惠活动生效结束时间
        /// </summary>
        [JsonProperty("end")]
        public string End { get; set; }
    }
    /// <summary>
    /// Has the same shape as TimeRange but is a separate type, used for ExcludeDates.
    /// </summary>
    public class DateRange
    {
        /// <summary>
        /// 优惠活动生效开始时间
        /// </summary>
        [JsonProperty("start")]
        public string Start { get; set; }

        /// <summary>
        /// 优惠活动生效结束时间
        /// </summary>
        [JsonProperty("end")]
        public string End { get; set; }
    }
}
