/*
 * Small helpers for calling code: null-guarded conversions, running actions on the WPF UI thread,
 * and running actions on the thread pool with exceptions passed to ExceptionHandler instead of
 * thrown. The pool variants return at once. ExecuteAsyncResultSafely reports the outcome through
 * an ObjectResult callback. ExecuteWithElapsedLog times an action only when debug logging is on.
 */
using Cashier.Infrastructure.ExceptionHandling;
using NLog;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Threading.Tasks;

namespace Cashier.Infrastructure.Invocation
{
    /// <summary>
    /// 调用帮助类
    /// </summary>
    public static class InvocationHelper
    {
        private static readonly Logger _logger = LogManager.GetCurrentClassLogger();

        /// <summary>
        /// 列表调用，输入参数为空的处理
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <typeparam name="P"></typeparam>
        /// <param name="inputParams"></param>
        /// <param name="getter"></param>
        /// <returns></returns>
        public static List<T> GetListWithEmptyDefault<T, P>(this IEnumerable<P> inputParams, Func<IEnumerable<P>, List<T>> getter) where T : new()
        {
            // When IsNullOrEmpty reports the input as missing or empty, the getter is skipped and
            // a new empty list is returned.
            if (!inputParams.IsNullOrEmpty())
            {
                return getter(inputParams);
            }
            return new List<T>();
        }

        /// <summary>
        /// 转换，输入参数为空的处理
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <typeparam name="R"></typeparam>
        /// <param name="input"></param>
        /// <param name="converter"></param>
        /// <returns></returns>
        public static R SupplyWithDefault<T, R>(this T input, Func<T, R> converter)
        {
            // Only a null reference, or an empty nullable, skips the converter. It then returns
            // default(R), for example null for a reference type or 0 for int.
            if (input != null)
            {
                return converter(input);
            }
            return default;
        }

        /// <summary>
        /// 在主线程中调度执行
        /// </summary>
        /// <param name="action"></param>
        /// <exception cref="ArgumentNullException"></exception>
        public static void DispatchInUiThread(Action action)
        {
            if (action == null)
            {
                throw new ArgumentNullException(nameof(action));
            }
            // Dispatcher.Invoke blocks the caller until the action has run on the UI thread, and
            // an exception from the action reaches the caller. Called from the UI thread itself,
            // the action runs directly.
            System.Windows.Application.Current.Dispatcher.Invoke(() =>
            {
                action();
            });
        }

        /// <summary>
        /// 在主线程中进行异步调度执行
        /// </summary>
        /// <param name="action"></param>
        /// <exception cref="ArgumentNullException"></exception>
        public static void DispatchInUiThreadAsync(Action action)
        {
            if (action == null)
            {
                throw new ArgumentNullException(nameof(action));
            }
            // BeginInvoke queues the action and returns at once, so any exception from the action
            // surfaces on the UI thread, not in the caller.
            System.Windows.Application.Current.Dispatcher.BeginInvoke(() =>
            {
                action();
            });
        }

        /// <summary>
        /// 执行Action的操作，并忽略其中可能出现的所有异常
        /// </summary>
        /// <param name="action"></param>
        /// <param name="errorMessage"></param>
        public static void ExecuteSuppressing(Action action, string errorMessage = "发生错误")
        {
            try
            {
                // A null action does nothing. Any exception is passed to ExceptionHandler with
                // errorMessage and is not rethrown.
                action?.Invoke();
            }
            catch (Exception ex)
            {
                ExceptionHandler.Handle(ex, errorMessage);
            }
        }

        /// <summary>
        /// 以匿名函数方式执行，并异常安全地忽略掉执行异常
        /// </summary>
        /// <param name="action"></param>
        public static void ExecuteAsyncSafely(Action action)
        {
            // The task is not returned, so callers cannot wait for it; the try/catch inside keeps
            // the action's exceptions from escaping the task.
            Task.Factory.StartNew(() =>
            {
                try
                {
                    action?.Invoke();
                }
                catch (Exception ex)
                {
                    ExceptionHandler.Handle(ex, "异步执行报错");
                }
            });
        }

        /// <summary>
        /// 以匿名函数方式执行，并异常安全地忽略掉执行异常，同时回调操作结果
        /// </summary>
        /// <param name="action"></param>
        /// <param name="onCompleted"></param>
        public static void ExecuteAsyncResultSafely(Action action, Action<ObjectResult> onCompleted)
        {
            Task.Factory.StartNew(() =>
            {
                // The result starts as SystemError and becomes success only once the action
                // returns, so a null action counts as success.
                var result = new ObjectResult();
                try
                {
                    action?.Invoke();
                    result.SetSuccess();
                }
                catch (Exception ex)
                {
                    ExceptionHandler.Handle(ex, "异步执行报错");
                    result.SetCommonError();
                    result.ErrorMessage = ExceptionHandler.GetFriendlyMessage(ex);
                    // A ServiceException's own ErrorCode replaces the generic SystemError, so the
                    // callback sees the code the exception carries.
                    if (ex is ServiceException serviceEx)
                    {
                        result.ErrorCode = serviceEx.ErrorCode;
                    }
                }
                // The callback runs on the pool thread, not the UI thread, and runs after both
                // success and failure. An exception it throws is not caught here.
                onCompleted?.Invoke(result);
            });
        }

        /// <summary>
        /// 执行动作并记录耗时
        /// </summary>
        /// <param name="action"></param>
        /// <param name="processName"></param>
        public static void ExecuteWithElapsedLog(Action action, string processName)
        {
            Stopwatch stopwath = null;
            // The stopwatch exists only when debug logging is on, so timing costs nothing
            // otherwise. If the action throws, the exception propagates and no time is logged.
            if (_logger.IsDebugEnabled)
            {
                stopwath = new Stopwatch();
                stopwath.Start();
            }
            action?.Invoke();
            stopwath?.Stop();
            if (_logger.IsDebugEnabled)
            {
                _logger.Debug($"<{processName}>耗时：{stopwath?.ElapsedMilliseconds}ms");
            }
        }
    }
}
