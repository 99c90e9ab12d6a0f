/*
 * Lets an action run at most once per cooldown window, with async and blocking entry points that
 * read and write the same last-run timestamp.
 */
using System;
using System.Threading;
using System.Threading.Tasks;

namespace Shared.Util.Helper
{
    public class ThrottleHelper
    {
        private DateTime _lastExecuteTime = DateTime.MinValue;
        private readonly SemaphoreSlim _semaphore = new(1, 1);

        public async Task<bool> TryAcquireAsync(int cooldownSeconds)
        {
            await _semaphore.WaitAsync();
            try
            {
                var now = DateTime.UtcNow;
                // The first call always passes because the stamp starts at MinValue. With a
                // 5-second cooldown, a call 3 seconds later fails and leaves the stamp alone, and
                // one at 5 seconds passes.
                if ((now - _lastExecuteTime).TotalSeconds < cooldownSeconds)
                {
                    return false; 
                }
                _lastExecuteTime = now;
                return true;
            }
            finally
            {
                _semaphore.Release();
            }
        }
        private readonly object _syncLock = new();
        public bool TryAcquire(int cooldownSeconds)
        {
            lock (_syncLock)
            {
                var now = DateTime.UtcNow;
                if ((now - _lastExecuteTime).TotalSeconds < cooldownSeconds)
                {
                    return false; 
                }
                _lastExecuteTime = now;
                return true;
            }
        }
    }
}
