/*
 * Moves actions onto the UI thread and logs any exception they raise instead of rethrowing it.
 * Initialize must run once on the UI thread to capture its SynchronizationContext; after that,
 * Invoke uses Send and BeginInvoke uses Post. Before Initialize, both fall back to
 * Application.Current's Dispatcher and do nothing if there is no application or its dispatcher is
 * shutting down. IsOnUIThread checks the same two sources.
 */
using System;
using System.Windows;
using System.Windows.Threading;
using NLog;

namespace Cashier.Common.Util
{
    public static class UIThreadHelper
    {
        // 支持 WPF 和非 WPF 场景
        private static System.Threading.SynchronizationContext _uiContext;
        /// <summary>
        /// Set once by Initialize; while it is null, every call uses the dispatcher fallback.
        /// </summary>
        private static Action<Exception> _exceptionHandler;
        private static readonly Logger _logger = LogManager.GetCurrentClassLogger();

        /// <summary>
        /// 初始化UI线程助手（需在主线程调用）
        /// </summary>
        public static void Initialize()
        {
            // A second call throws, so the captured context can never be replaced.
            if (_uiContext != null)
                throw new InvalidOperationException("UIThreadHelper 已经初始化。");
            var ctx = System.Threading.SynchronizationContext.Current;
            if (ctx == null)
                throw new InvalidOperationException("当前线程未设置 SynchronizationContext，无法初始化。请确保在 UI 线程调用 Initialize。");
            _uiContext = ctx;
        }

        /// <summary>
        /// 同步调用UI操作
        /// </summary>
        public static void Invoke(Action action)
        {
            if (action == null) throw new ArgumentNullException(nameof(action));
            try
            {
                if (_uiContext != null)
                {
                    // The comparison is by reference. On the captured context the action runs
                    // inline and the outer catch logs its exception; otherwise Send blocks until
                    // SafeExecute has run and logged on the UI side.
                    if (System.Threading.SynchronizationContext.Current == _uiContext)
                        action();
                    else
                        _uiContext.Send(_ => SafeExecute(action), null);
                }
                else
                {
                    // 非 WPF 场景可忽略
                    SafeInvokeUsingDispatcher(action, DispatcherPriority.Normal);
                }
            }
            catch (Exception ex)
            {
                // Only the ArgumentNullException for a null action escapes; every other failure in
                // this method is logged here.
                HandleException(ex);
            }
        }

        /// <summary>
        /// 异步调用UI操作
        /// </summary>
        public static void BeginInvoke(Action action)
        {
            if (action == null) throw new ArgumentNullException(nameof(action));
            try
            {
                // Post returns at once, and SafeExecute logs the action's exception when it runs
                // later.
                if (_uiContext != null)
                    _uiContext.Post(_ => SafeExecute(action), null);
                else
                    // 非 WPF 场景可忽略
                    SafeBeginInvokeUsingDispatcher(action, DispatcherPriority.Normal);
            }
            catch (Exception ex)
            {
                HandleException(ex);
            }
        }

        /// <summary>
        /// 检查是否在UI线程
        /// </summary>
        public static bool IsOnUIThread()
        {
            if (_uiContext != null)
                return System.Threading.SynchronizationContext.Current == _uiContext;
            // 非 WPF 场景可忽略
            try
            {
                // Any failure while reaching the dispatcher counts as not being on the UI thread.
                return System.Windows.Application.Current?.Dispatcher?.CheckAccess() == true;
            }
            catch { return false; }
        }

        #region 辅助安全调用方法

        // 兼容非WPF和WPF场景的线程安全调用
        private static void SafeInvokeUsingDispatcher(Action action, DispatcherPriority priority = DispatcherPriority.Normal)
        {
            var app = Application.Current;
            if (app == null) return;
            var dispatcher = app.Dispatcher;
            // When this check skips, the action is dropped without any log entry.
            if (dispatcher == null || dispatcher.HasShutdownStarted || dispatcher.Thread == null)
                return; // 调度器未初始化或已关闭，直接忽略

            // 已经在调度线程，直接执行
            if (dispatcher.CheckAccess())
                action();
            else
                dispatcher.Invoke(action, priority);
        }

        private static void SafeBeginInvokeUsingDispatcher(Action action, DispatcherPriority priority = DispatcherPriority.Normal)
        {
            var app = Application.Current;
            if (app == null) return;
            var dispatcher = app.Dispatcher;
            if (dispatcher == null || dispatcher.HasShutdownStarted || dispatcher.Thread == null)
                return;

            // On the UI thread the action runs synchronously, so BeginInvoke is not deferred there
            // before Initialize. Exceptions from a queued action surface on the dispatcher, not in
            // BeginInvoke's catch.
            if (dispatcher.CheckAccess())
                action();
            else
                dispatcher.BeginInvoke(action, priority);
        }

        private static void SafeExecute(Action action)
        {
            try
            {
                action();
            }
            catch (Exception ex)
            {
                HandleException(ex);
            }
        }

        #endregion

        #region 日志

        private static void HandleException(Exception ex)
        {
            var message = $"[UIThreadHelper] 异常: {ex.Message}\n{ex.StackTrace}";
            _logger.Error(ex, message);
        }
        #endregion
    }
}
