/*
 * Gives the current UTC time, a monotonic millisecond count from a shared Stopwatch, and a check
 * that compares the wall clock against the time captured at construction plus the Stopwatch's
 * elapsed time, to flag clock changes.
 */
using Infrastructure.Interfaces;
using System.Diagnostics;

namespace Shared.Services.Service
{
    public class SystemTimeService : ITimeService
    {
        private readonly DateTime _trustedStartTime;
        /// <summary>
        /// Static, so it is shared by every instance and starts when the type is first used, not on
        /// each constructor call.
        /// </summary>
        private static readonly Stopwatch _stopwatch = Stopwatch.StartNew();

        /// <summary>
        /// 构造时记录可信起始时间和计时器
        /// </summary>
        public SystemTimeService()
        {
            // 启动服务时，记录一个“可信时间”（近似）
            _trustedStartTime = DateTime.UtcNow;
        }

        /// <summary>
        /// 获取UTC时间
        /// </summary>
        public DateTime GetUtcNow()
        {
            return DateTime.UtcNow;
        }

        /// <summary>
        /// 获取自启动以来的毫秒时间（本地单调）
        /// </summary>
        public long GetElapsedMilliseconds()
        {
            return _stopwatch.ElapsedMilliseconds;
        }

        /// <summary>
        /// 判断系统时间是否被修改
        /// </summary>
        /// <param name="toleranceMinutes">容忍误差（分钟）</param>
        /// <returns>是否误差过大</returns>
        public bool IsSystemTimeDrifted(int toleranceMinutes = 10)
        {
            long elapsedMs = GetElapsedMilliseconds();

            // 根据我们记录的“真实时间 + 本地经过时间”，预估当前应有的时间
            DateTime expectedNow = _trustedStartTime.AddMilliseconds(elapsedMs);
            DateTime systemNow = DateTime.UtcNow;

            // 系统时间和预估时间误差是否超过容忍（如10分钟）
            double diffMinutes = Math.Abs((systemNow - expectedNow).TotalMinutes);

            // The difference is absolute, so a clock set forward or back both count; e.g. start
            // 08:00, 30 minutes elapsed and a wall clock of 08:45 give 15 > 10 and true, while
            // exactly 10 returns false.
            return diffMinutes > toleranceMinutes;
        }
    }
}
