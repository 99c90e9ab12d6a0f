/*
 * A one-shot System.Timers.Timer wrapped in a Task, used as a delay.
 */
using System.Threading.Tasks;
using System.Threading;
using System.Timers;

namespace Cashier.UIPro.Utils
{
    public static class Util
    {

        /// <summary>
        /// 高精度时间等待
        /// </summary>
        /// <param name="milliseconds"></param>
        /// <returns></returns>
        public static Task Delay(int milliseconds)
        {
            var tcs = new TaskCompletionSource<object>();
            // The task completes from Elapsed on a thread-pool thread after the timer disposes
            // itself. A zero or negative interval makes the Timer constructor throw.
            var timer = new System.Timers.Timer(milliseconds) { AutoReset = false };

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
