/*
 * Decides whether a failed operation should be attempted again and how long to wait before the
 * next attempt, doubling the wait with each retry.
 */
using System;
using Product.Core.Interfaces;

namespace Product.Service
{
    /// <summary>
    /// 指数退避重试策略
    /// </summary>
    public class ExponentialBackoffRetryPolicy : IRetryPolicy
    {
        private readonly int _maxRetries;
        private readonly TimeSpan _initialDelay;

        public ExponentialBackoffRetryPolicy(int maxRetries = 3, TimeSpan initialDelay = default)
        {
            _maxRetries = maxRetries;
            _initialDelay = initialDelay;
        }

        public bool ShouldRetry(Exception ex, int retryCount)
        {
            // Cancellation is never retried, and the is check also matches derived types such as
            // TaskCanceledException.
            return retryCount < _maxRetries &&
                   !(ex is OperationCanceledException); // 不重试取消操作
        }

        public TimeSpan GetDelay(int retryCount)
        {
            // With initialDelay set to 1 s, retries 0, 1 and 2 wait 1, 2 and 4 s. The default
            // initialDelay is zero, which makes every delay zero.
            return TimeSpan.FromSeconds(Math.Pow(2, retryCount) * _initialDelay.TotalSeconds);
        }
    }
}
