/*
 * Converts Unix-epoch values, formats durations as text, and keeps the Windows clock aligned with
 * network time. CheckLocalTime queries a fixed list of NTP hosts in order on a background task and
 * takes the first answer. It shifts that answer to UTC+8, updates the tick-count bookkeeping in
 * GlobalData, and writes the time to the system clock through SetLoaclTime.
 */
using System;
using System.Threading.Tasks;
using Cashier.Common.Global;
using NLog;
using GuerrillaNtp;
using Cashier.Common.Util;
using System.Collections.Generic;

namespace Cashier.Infrastructure.Helper
{
    public static class DateTimeUtil
    {
        public const String DATE_FORMAT = "yyyy-MM-dd";

        public const String SlashDateFormat = "yyyy'/'MM'/'dd";

        public const String COMPACT_DATE_FORMAT = "yyyyMMdd";

        public const String DATE_TIME_FORMAT = "yyyy-MM-dd HH:mm:ss";

        public const String TimeFormat = "HH:mm:ss";

        public const string AllinPay_DATE_FORMAT = "HHddssfff";

        /// <summary>
        /// 时间戳转本地时间 秒级
        /// </summary>
        public static DateTime FromUnixTimestamp(int unixTimestamp)
        {
            // The epoch is passed through ToLocalTime first, so adding the seconds yields a local
            // DateTime directly.
            var dateTimeAdd = TimeZone.CurrentTimeZone.ToLocalTime(new DateTime(1970, 1, 1));
            return dateTimeAdd.AddSeconds(unixTimestamp);
        }


        /// <summary>
        /// 秒数转换为小时，分钟，秒,返回整数
        /// </summary>
        public static string ToHourIntegralHumanReadable(int totalSeconds)
        {
            int hours;

            // Both thresholds are strict. Only 7200 seconds or more reads as hours, so 5400
            // seconds falls through to minutes and reads 90分钟. Likewise 60 to 119 seconds read as
            // seconds. Division truncates, so 7300 gives 2小时.
            if ((hours = totalSeconds / 3600) > 1)
            {
                return string.Format("{0}小时", hours);
            }


            if ((hours = totalSeconds / 60) > 1)
            {
                return string.Format("{0}分钟", hours);
            }
            hours = totalSeconds;
            return string.Format("{0}秒", hours);

        }

        /// <summary>
        ///  返回毫秒时间戳（当前时间）
        /// </summary>
        public static string GetTimeStampMilliseconds()
        {
            DateTime dateTimeAdd = TimeZone.CurrentTimeZone.ToLocalTime(new DateTime(1970, 1, 1));
            // Gives the milliseconds elapsed between now and the local epoch as text;
            // GetTimeSMillisSeconds returns the same value as a number.
            return ((DateTime.Now - dateTimeAdd).TotalMilliseconds).ToLong().ToString();
        }


        public static long GetTimeSMillisSeconds()
        {
            DateTime dateTimeAdd = TimeZone.CurrentTimeZone.ToLocalTime(new DateTime(1970, 1, 1));
            return ((DateTime.Now - dateTimeAdd).TotalMilliseconds).ToLong();
        }

        /// <summary>
        /// The five hosts are tried in list order, and the first one that answers within its
        /// timeout ends the search.
        /// </summary>
        static List<string> ntpServices = new()
        {
            "ntp1.aliyun.com",
            "ntp1.tencent.com",
            "ntp.huaweicloud.com",
            "ntp1.baidu.com",
            "ntp.ntsc.ac.cn"
        };

        /// <summary>
        /// 获取网络时间并校准本地时间
        /// </summary>
        public static void CheckLocalTime(Action OnSuccess = null)
        {
            // Runs fire-and-forget on the thread pool, so the call returns before any sync happens
            // and OnSuccess runs on a pool thread. If every host fails, times out or returns no
            // clock, only warnings are logged and OnSuccess is not invoked.
            Task.Run(async () =>
            {
                foreach (var item in ntpServices)
                {
                    try
                    {
                        var ntpClient = new NtpClient(item);
                        using var cts = new System.Threading.CancellationTokenSource(TimeSpan.FromSeconds(3));
                        NtpClock clock = await ntpClient.QueryAsync(cts.Token);
                        if (clock != null)
                        {
                            // The network time is read as UTC and shifted by a fixed 8 hours,
                            // independent of the machine's configured time zone.
                            var currentTime = clock.UtcNow.UtcDateTime.AddHours(8);
                            var currentTickCount = Environment.TickCount;
                            //时间同步成功时使用本机时间补偿时间
                            if (GlobalData.CheckStartTickCount == 0)
                            {
                                GlobalData.CheckStartDateTime = currentTime;
                                GlobalData.CheckStartTickCount = currentTickCount;
                                GlobalData.TotalAccumulatedMs = 0;
                            }
                            else
                            {
                                // Environment.TickCount wraps after about 24.9 days. Under the
                                // default unchecked arithmetic, the int difference reinterpreted
                                // as uint still gives the elapsed ticks across one wrap.
                                var elapsed = currentTickCount - GlobalData.LastSyncTickCount;
                                GlobalData.TotalAccumulatedMs += (uint)elapsed; // 自动处理溢出
                            }
                            GlobalData.LastSyncTickCount = currentTickCount;

                            SetLoaclTime(currentTime);
                            OnSuccess?.Invoke();
                            return;
                        }
                    }
                    catch (OperationCanceledException)
                    {
                        LogManager.GetCurrentClassLogger().Warn($"获取{item}时间超时（3秒）");
                    }
                    catch (Exception ex)
                    {
                        LogManager.GetCurrentClassLogger().Warn($"获取{item}时间失败：{ex.Message}");
                    }
                }
            });
        }

        static void SetLoaclTime(DateTime currentTime)
        {
            // Copies each field of the DateTime into the SystemTime structure passed to
            // SetLocalTime. The hour is assigned last, after the branch that also sets day and day
            // of week.
            var systemTime = new Win32Func.SystemTime();
            systemTime.year = Convert.ToUInt16(currentTime.Year);
            systemTime.month = Convert.ToUInt16(currentTime.Month);
            systemTime.day = Convert.ToUInt16(currentTime.Day);
            systemTime.dayOfWeek = Convert.ToUInt16(currentTime.DayOfWeek);
            systemTime.minute = Convert.ToUInt16(currentTime.Minute);
            systemTime.second = Convert.ToUInt16(currentTime.Second);
            systemTime.milliseconds = Convert.ToUInt16(currentTime.Millisecond);
            var hour = currentTime.Hour;//格式转换
            if (hour < 0)//中国区域（北京/上海）时间为正8（+8 ?8）区（时区），UTC 与本地时间+/-8时区会不一样。
            {
                hour = 24;
                systemTime.day = Convert.ToUInt16(currentTime.Day - 1);
                systemTime.dayOfWeek = Convert.ToUInt16(((int)currentTime.DayOfWeek) - 1);
            }
            else
            {
                systemTime.day = Convert.ToUInt16(currentTime.Day);
                systemTime.dayOfWeek = Convert.ToUInt16(currentTime.DayOfWeek);
            }
            systemTime.hour = Convert.ToUInt16(hour);
            // On failure, the last Win32 error code is logged and nothing is thrown to the caller.
            if (!Win32Func.SetLocalTime(ref systemTime))
            {
                LogManager.GetCurrentClassLogger().Error("同步本地时间失败：" + System.Runtime.InteropServices.Marshal.GetLastWin32Error().ToString());
            }
        }
    }
}
