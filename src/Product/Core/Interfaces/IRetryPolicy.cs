/*
 * Contract deciding whether a failed attempt retries and how long to wait before it.
 */
using System;

namespace Product.Core.Interfaces
{
    public interface IRetryPolicy
    {
        bool ShouldRetry(Exception ex, int retryCount);
        TimeSpan GetDelay(int retryCount);
    }

}
