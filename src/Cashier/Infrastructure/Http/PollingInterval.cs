/*
 * Maps a download batch number to the wait in milliseconds before the next poll.
 */
using System.Collections.Generic;

namespace Cashier.Infrastructure.Http
{
    /// <summary>
    /// 增量数据下载轮询间隔计算
    /// </summary>
    public class PollingInterval
    {
        /// <summary>批次与毫秒对应Map</summary>
        static readonly Dictionary<int, int> PollingDic = new Dictionary<int, int>() { { 1, 1000 }, { 2, 2000 }, { 3, 3000 } };
        /// <summary>默认轮询间隔</summary>
        private const int PollDuration = 3000;

        /// <summary>
        /// 获取轮询时间间隔
        /// </summary>
        /// <param name="number">所在第几批下载</param>
        /// <returns>轮询间隔毫秒数</returns>
        public static int GetPollValue(int number)
        {
            // Only batches 1 to 3 have their own entries (1000, 2000 and 3000 ms).
            if (!PollingDic.ContainsKey(number))
            {
                // Any other number, including 0, a negative value or 4 and above, gets 3000 ms.
                return PollDuration;          
            }
            // For example, batch 2 gives 2000.
            return PollingDic[number];
        }
    }
}
