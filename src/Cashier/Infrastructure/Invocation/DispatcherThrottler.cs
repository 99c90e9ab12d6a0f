/*
 * Delays an action on the WPF dispatcher, and restarts the delay whenever a new action is
 * scheduled. So a burst of Schedule calls runs only the last action, once, DelayMilliseconds after
 * the last call. Each Schedule stops the pending timer and starts a fresh one, and that timer's
 * Tick stops it again before invoking the action, so each timer fires at most once. Cancel drops a
 * pending action without running it.
 */
using NLog;
using System;
using System.Windows.Threading;

namespace Cashier.Infrastructure.Invocation
{
    /// <summary>
    /// Dispatcher执行节流器
    /// </summary>
    public class DispatcherThrottler
    {
        private static readonly Logger _logger = LogManager.GetCurrentClassLogger();

        /// <summary>
        /// The single pending timer, or null when none is pending; it is replaced on every
        /// Schedule.
        /// </summary>
        private DispatcherTimer _dispatcherTimer;

        /// <summary>
        /// 获取或设置执行延时的毫秒数
        /// </summary>
        public int DelayMilliseconds { get; set; } = 100;

        /// <summary>
        /// 创建DispatcherThrottler
        /// </summary>
        /// <param name="delayMilliseconds">执行延时的毫秒数</param>
        public DispatcherThrottler(int delayMilliseconds)
        {
            // Zero or negative delays are refused here, but the property setter does not check its
            // value.
            if (delayMilliseconds <= 0)
            {
                throw new ArgumentException("delayMilliseconds必须大于0");
            }
            DelayMilliseconds = delayMilliseconds;
        }

        /// <summary>
        /// 安排一次执行
        /// </summary>
        /// <param name="action"></param>
        public void Schedule(Action action)
        {
            lock (this)
            {
                StopTimer();
                // A DispatcherTimer belongs to the dispatcher of the thread that creates it, so
                // the action runs on the thread that called Schedule. Example: with a 100 ms
                // delay, calls at 0 ms and 60 ms run only the second action, at about 160 ms.
                this._dispatcherTimer = new DispatcherTimer
                {
                    Interval = TimeSpan.FromMilliseconds(this.DelayMilliseconds),
                    Tag = DateTime.Now,//用于记录记时器的启动时间
                };
                this._dispatcherTimer.Tick += (sender, e) =>
                {
                    DispatcherTimer_Tick(sender, e, action);
                };
                this._dispatcherTimer.Start();
                if (_logger.IsDebugEnabled)
                {
                    _logger.Debug("节流执行计时器已创建并启动");
                }
            }
        }

        private void DispatcherTimer_Tick(object sender, EventArgs e, Action action)
        {
            try
            {
                if (sender is DispatcherTimer timer && timer.Tag is DateTime time)
                {
                    if (_logger.IsDebugEnabled)
                    {
                        //time为计时器创建时的时间，用于记录到现在的消耗时间
                        _logger.Debug($"DispatcherTimer从调度到开始执行花费的时间：{(DateTime.Now - time).TotalMilliseconds} ms");
                    }
                }
                // Stopping the timer first keeps it from ticking again and clears the field. An
                // exception from the action is handled below and does not block later scheduling.
                StopTimer();
                action.Invoke();
            }
            catch (Exception ex)
            {
                ExceptionHandling.ExceptionHandler.Handle(ex, "节流执行时出错");
            }
        }

        /// <summary>
        /// 取消执行调度
        /// </summary>
        public void Cancel()
        {
            lock (this)
            {
                this.StopTimer();
            }
        }

        private void StopTimer()
        {
            // Only an enabled timer is stopped and cleared; a timer that has already fired was
            // cleared by its own tick.
            if (this._dispatcherTimer != null && this._dispatcherTimer.IsEnabled)
            {
                this._dispatcherTimer.Stop();
                this._dispatcherTimer = null;
                if (_logger.IsDebugEnabled)
                {
                    _logger.Debug("节流执行计时器已停止");
                }
            }
        }
    }
}
