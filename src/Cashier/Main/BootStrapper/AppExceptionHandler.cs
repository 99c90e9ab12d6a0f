/*
 * Routes unhandled exceptions from three sources, the WPF dispatcher, the AppDomain and unobserved
 * tasks, through one HandleException path that classifies, logs and may display them.
 * RegisterHandlers stores the display callback and subscribes all three handlers, so it needs
 * Application.Current to exist. Cancellation exceptions are dropped silently and hardware
 * exceptions are only logged and shown. All other exceptions go to the OOM handler and the logger,
 * and also to the warning notice unless they are ServiceExceptions. User-facing text comes from
 * GetFriendlyMessage, which unwraps the exception chain.
 */
using Cashier.Common.Global;
using Cashier.Common.Util;
using Cashier.Infrastructure.ExceptionHandling;
using Cashier.Interfaces;
using Cashier.Main.Monitor;
using Cashier.UIPro.Windows;
using HardwareDevice.Common.Exceptions;
using Infrastructure.Interfaces;
using Microsoft.Win32;
using NLog;
using Prism.Ioc;
using Shared.Services;
using System;
using System.Reflection;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Threading;

namespace Cashier.Main.BootStrapper
{
    public class AppExceptionHandler
    {
        /// <summary>
        /// Set by RegisterHandlers; before that, ShowError displays nothing because the call is
        /// null-conditional.
        /// </summary>
        private Action<string> _showMsg;
        private readonly OOMExceptionHandler _oOMException;
        private readonly IWaringNotice _waringNotice;
        private readonly static Logger _logger = LogManager.GetCurrentClassLogger();
        public AppExceptionHandler
            (
            OOMExceptionHandler oOMExceptionHandler,
            IWaringNotice waringNotice)
        {
            _oOMException = oOMExceptionHandler;
            _waringNotice = waringNotice;
        }

        public void RegisterHandlers(Action<string> action)
        {
            _showMsg = action;
            Application.Current.DispatcherUnhandledException += Current_DispatcherUnhandledException;
            AppDomain.CurrentDomain.UnhandledException += CurrentDomain_UnhandledException;
            TaskScheduler.UnobservedTaskException += TaskScheduler_UnobservedTaskException;
        }

        private void TaskScheduler_UnobservedTaskException(object sender, UnobservedTaskExceptionEventArgs e)
        {
            // Skips exceptions that another subscriber has already observed. showError is false,
            // so task faults are logged and sent to the notice but never shown as a message.
            if (e.Observed)
                return;
            HandleException(e.Exception, "TaskScheduler_UnobservedTaskException", false);
            e.SetObserved();
        }

        private void CurrentDomain_UnhandledException(object sender, UnhandledExceptionEventArgs e)
        {
            // AppDomain events have no Handled flag, so this handler only reports. The as-cast
            // yields null when the thrown object is not an Exception.
            HandleException(e.ExceptionObject as Exception, "CurrentDomain_UnhandledException");
        }

        private void Current_DispatcherUnhandledException(object sender, DispatcherUnhandledExceptionEventArgs e)
        {
            if (e.Handled) return;
            HandleException(e.Exception, "App_DispatcherUnhandledException");
            // Marking the exception handled keeps the WPF application running after the report.
            e.Handled = true;
        }

        private void HandleException(Exception ex, string customMessage, bool showError = true)
        {
            // The empty catch stops a failure during logging, noticing or showing from raising a
            // new unhandled exception inside these handlers.
            try
            {
                // This is the abort signal thrown by the operation checks, so it is ignored
                // without logging or display.
                if (ex is Cashier.Infrastructure.ExceptionHandling.OperationCancelledException)
                {
                    return;
                }
                // Hardware exceptions are logged at Info level and bypass both the OOM handler and
                // the warning notice.
                if (ex is HardWareException hex)
                {
                    _logger.Info("【硬件异常】" + hex.Message);
                    if (showError)
                    {
                        ShowError(hex);
                    }
                    return;
                }

                _oOMException.HandleOOMException(ex, customMessage);
                Handle(ex, customMessage);
                if (ex is ServiceException bex)
                {
                    var code = bex.ErrorCode;
                    _logger.Warn("【业务异常】" + ex.Message);
                }
                else
                {
                    // Runs on the thread pool with the full exception text and is not awaited, so
                    // the notice never delays this handler.
                    Task.Run(() => _waringNotice.NoticeMSgAsync(ex.ToString(),true));
                }
                if (showError)
                {
                    ShowError(ex);
                }
            }
            catch { }
        }

        private void ShowError(Exception ex)
        {
            // Marshals to the UI thread because task and AppDomain faults arrive on other threads.
            // The calling thread blocks until the callback returns.
            Application.Current.Dispatcher.Invoke(() =>
            {
                var msg = GetFriendlyMessage(ex);

                _showMsg?.Invoke(msg);
            });
        }

        private string GetFriendlyMessage(Exception ex)
        {
            // Example: a TargetInvocationException wraps an AggregateException, which wraps a
            // WebException. Unwrapping goes only one level, to the AggregateException, which
            // matches no case. The default branch then returns the WebException's own message
            // without the MessageNotSent prefix.
            var rootEx = GetRootCauseException(ex);
            switch (rootEx)
            {
                case NullReferenceException nullEx:
                    return "访问的对象为空";

                case System.Net.WebException webEx:
                    return ErrorCode.MessageNotSent.GetDescription() + "：" + rootEx.Message;
                default:
                    return GetRootMessage(ex);
            }
        }
        private string GetRootMessage(Exception ex)
        {
            if (ex == null)
            {
                return "";
            }
            Exception newEx = ex;
            while (true)
            {
                if (newEx.InnerException == null)
                {
                    break;
                }
                newEx = newEx.InnerException;
            }

            return newEx.Message;
        }
        private Exception GetRootCauseException(Exception ex)
        {
            // 特殊处理一些包装异常
            if (ex is AggregateException || ex is TargetInvocationException)
            {
                // Wrapper exceptions are unwrapped by exactly one level, even when the inner
                // exception is itself a wrapper.
                if (ex.InnerException != null)
                    return ex.InnerException;
            }

            //优先获取ServiceException异常
            var serrEx = TryGetException<ServiceException>(ex);
            if (serrEx != null)
            {
                return serrEx;
            }
            var rootEx = ex;
            while (true)
            {
                if (rootEx.InnerException == null)
                {
                    break;
                }
                rootEx = rootEx.InnerException;
            }
            return rootEx;
        }

        private T TryGetException<T>(Exception ex) where T : Exception
        {
            // Checks only the exception itself and its direct InnerException, so a
            // ServiceException two levels down gives null.
            Type targetType = typeof(T);
            if (targetType.IsAssignableFrom(ex.GetType()))
            {
                return (T)ex;
            }
            if (ex.InnerException != null && targetType.IsAssignableFrom(ex.InnerException.GetType()))
            {
                return (T)ex.InnerException;
            }
            return null;
        }

        /// <summary>
        /// A ServiceException at the root is logged as a Warn line: the custom message, then "--",
        /// then the service message. Anything else is logged as an Error with the custom message.
        /// WebExceptions get an extra line with their status first.
        /// </summary>
        private void Handle(Exception rawException, string messag = "")
        {
            if (rawException == null)
            {
                return;
            }
            string msg = messag;
            var rootEx = GetRootCauseException(rawException);
            if (this.TryGetException<ServiceException>(rootEx) is ServiceException serrEx)
            {
                msg += "--" + serrEx.Message;
                _logger.Warn(msg);
                return;
            }
            if (rootEx is System.Net.WebException webEx)
            {
                _logger.Error($"发生了网络错误，错误状态为：{webEx.Status}");
            }

            _logger.Error(rootEx, messag);
        }
    }
}
