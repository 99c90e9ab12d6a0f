using System;

namespace Infrastructure.Interfaces
{
    /// <summary>
    /// 托管服务器时间，通过计时器的方式计算平台系统授权时间
    /// </summary>
    public interface ITimeService
    {
        /// <summary>
        /// 托管服务器的当前时间（UTC时区）
        /// </summary>
        /// <returns></returns>
        DateTime GetUtcNow();

        /// <summary>
        /// 托管服务器从启动至今经历的毫秒数
        /// </summary>
        /// <returns></returns>
        long GetElapsedMilliseconds();

        /// <summary>
        /// 检测系统时间是否漂移
        /// </summary>
        /// <param name="toleranceMinutes">允许的最大漂移值，默认10分钟</param>
        /// <returns>是否漂移</returns>
        bool IsSystemTimeDrifted(int toleranceMinutes = 10);
    }
}
