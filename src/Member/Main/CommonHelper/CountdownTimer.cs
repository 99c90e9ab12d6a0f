/*
 * Counts down in whole seconds on a DispatcherTimer, so each tick runs on the thread that created
 * the timer. Start reports the full time at once, and each tick then takes one second off. For
 * example, with seconds 3 the reports are 3, 2, 1 and then 0, followed by complete.
 */
using System;
using System.Windows.Threading;

namespace Member.Main.CommonHelper
{
    /// <summary>
    /// 倒计时：每秒把剩余时间交给 tick，到 0 时停止并调用 complete（均在界面线程上）
    /// </summary>
    public class CountdownTimer
    {
        private readonly DispatcherTimer _timer = new DispatcherTimer { Interval = TimeSpan.FromSeconds(1) };
        private readonly Action<TimeSpan> _tick;
        private readonly Action _complete;
        private TimeSpan _remaining;

        public CountdownTimer(int seconds, Action<TimeSpan> tick, Action complete)
        {
            _remaining = TimeSpan.FromSeconds(seconds);
            _tick = tick;
            _complete = complete;
            _timer.Tick += OnTick;
        }

        /// <summary>
        /// 开始倒计时
        /// </summary>
        public void Start()
        {
            _tick?.Invoke(_remaining);
            _timer.Start();
        }

        private void OnTick(object sender, EventArgs e)
        {
            _remaining -= _timer.Interval;
            // A start of 0 or less seconds is never shown as a positive value: the first tick
            // stops the timer, reports zero and completes.
            if (_remaining > TimeSpan.Zero)
            {
                _tick?.Invoke(_remaining);
                return;
            }
            _timer.Stop();
            _tick?.Invoke(TimeSpan.Zero);
            _complete?.Invoke();
        }
    }
}
