using System;

namespace Cashier.Common.Share
{
    /// <summary>
    /// 本地主键生成（雪花算法：41位毫秒时间戳 + 10位机器号 + 12位序列号）
    /// </summary>
    public class IdWorker
    {
        public static IdWorker Instance { get; } = new IdWorker(0);

        private const long Twepoch = 1288834974657L;
        private const int WorkerIdBits = 10;
        private const int SequenceBits = 12;
        private const long SequenceMask = -1L ^ (-1L << SequenceBits);

        private readonly long _workerId;
        private readonly object _lock = new object();
        private long _sequence;
        private long _lastTimestamp = -1L;

        public IdWorker(long workerId)
        {
            _workerId = workerId & ~(-1L << WorkerIdBits);
        }

        /// <summary>
        /// 下一个ID（同一毫秒内序列号用完时等到下一毫秒；时钟回拨时沿用上次的时间戳）
        /// </summary>
        public long nextId()
        {
            lock (_lock)
            {
                var timestamp = Math.Max(DateTimeOffset.UtcNow.ToUnixTimeMilliseconds(), _lastTimestamp);
                if (timestamp == _lastTimestamp)
                {
                    _sequence = (_sequence + 1) & SequenceMask;
                    if (_sequence == 0)
                    {
                        while (timestamp <= _lastTimestamp)
                        {
                            timestamp = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds();
                        }
                    }
                }
                else
                {
                    _sequence = 0;
                }
                _lastTimestamp = timestamp;
                return ((timestamp - Twepoch) << (WorkerIdBits + SequenceBits)) | (_workerId << SequenceBits) | _sequence;
            }
        }
    }
}
