/*
 * Delay returns a task that a one-shot System.Timers.Timer completes after the given number of
 * milliseconds. The timer disposes itself in Elapsed and completes the task on a thread-pool
 * thread.
 */
using System.Timers;
using Timer = System.Timers.Timer;
using System.Threading.Tasks;

namespace Cashier.Common.Util
{
    public static class Util
    {
        public static Task Delay(int milliseconds)
        {
            var tcs = new TaskCompletionSource<object>();
            // A zero or negative value makes the Timer constructor throw ArgumentException at
            // once.
            Timer timer = new Timer(milliseconds) { AutoReset = false };

            timer.Elapsed += (sender, args) =>
            {
                timer.Dispose();
                tcs.SetResult(null);
            };
            timer.Start();
            return tcs.Task;
        }
    }
}
