/*
 * Central exception logging and message shaping, built on one root-cause rule. An aggregate or
 * reflection-invocation wrapper is peeled one level. Otherwise a ServiceException at the top or
 * one level down is taken as the cause, and failing that the deepest inner exception. Handle logs
 * service errors as warnings and all others as errors through the class's NLog logger.
 * GetFriendlyMessage and GetRootMessage turn an exception into display text.
 */
using Cashier.Common.Extens;
using System;
using System.Net;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.Reflection;
using uPLibrary.Networking.M2Mqtt.Exceptions;

namespace Cashier.Infrastructure.ExceptionHandling
{
    public static class ExceptionHandler
    {
        private static readonly NLog.Logger _logger = NLog.LogManager.GetCurrentClassLogger();

        /// <summary>
        /// Walks InnerException to the deepest exception and returns its message, or an empty
        /// string for null; unlike GetRootCauseException it never stops at a wrapper or a
        /// ServiceException.
        /// </summary>
        public static string GetRootMessage(Exception ex)
        {
            if (ex == null) return "";
            var innerException = ex;
            while (innerException.InnerException != null)
            {
                innerException = innerException.InnerException;
            }

            return innerException.Message;
        }

        public static string GetFriendlyMessage(Exception ex)
        {
            // The chosen cause can sit above the deepest exception, so the checks below may see a
            // ServiceException or a once-unwrapped inner exception.
            var rootCauseException = GetRootCauseException(ex);

            if (rootCauseException is NullReferenceException)
            {
                return "访问的对象为空";
            }

            if (rootCauseException is WebException)
            {
                return $"{ErrorCode.NetworkError.GetDescription()}：{rootCauseException.Message}";
            }

            // Any other cause yields the deepest inner exception's message, which is not
            // necessarily the message of the cause found above.
            return GetRootMessage(ex);
        }

        /// <summary>
        /// 统一异常处理:写日志
        /// </summary>
        /// <param name="rawException"></param>
        /// <param name="messag"></param>
        public static void Handle(this Exception rawException, string messag = "")
        {
            if (rawException == null) return;
            var message = messag;
            var rootCauseException = GetRootCauseException(rawException);

            // Looks again relative to the root cause, at the cause itself or its direct inner
            // exception, so subtypes such as ValidationException match one level deeper too.
            var serviceException = TryGetException<ServiceException>(rootCauseException);
            if (serviceException != null)
            {
                // Example: a message of "save" and a ServiceException message of "timeout" give
                // the warning "save--timeout"; the exception object is not passed to the logger.
                message = (message + "--" + serviceException.Message);
                _logger.Warn(message);
                return;
            }

            // Web failures get an extra line with the WebExceptionStatus before the general error
            // entry.
            if (rootCauseException is WebException webErr)
            {
                _logger.Error($"发生了网络错误，错误状态为：{webErr.Status}");
            }
            // Logs the root cause rather than the raw wrapper, together with the caller's message.
            _logger.Error(rootCauseException, messag);
        }

        private static bool IsWellknownError(Exception ex)
        {
            // Network, MQTT, ping and socket failures count as well-known, as do ServiceException
            // and its subtypes.
            if (
                   ex is MqttConnectionException
                || ex is MqttCommunicationException
                || ex is WebException
                || ex is ServiceException
                || ex is PingException
                || ex is SocketException)
            {
                return true;
            }

            // Access and I/O errors count only when the stack trace mentions SerialPort, which
            // separates serial-device failures from other file errors.
            if (
                (ex is UnauthorizedAccessException || ex is System.IO.IOException)
                && ex.StackTrace?.Contains("System.IO.Ports.SerialPort") == true)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// 从异常链中取出需要的类型的异常
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="ex"></param>
        /// <returns></returns>
        private static T TryGetException<T>(Exception ex) where T : Exception
        {
            var type = typeof(T);
            // Checks only the exception itself and its direct inner exception; a match two levels
            // down gives null.
            if (type.IsAssignableFrom(ex.GetType()))
                return ex as T;
            if (ex.InnerException != null && type.IsAssignableFrom(ex.InnerException.GetType()))
                return ex.InnerException as T;
            return null;
        }

        /// <summary>
        /// 获取根异常
        /// </summary>
        /// <param name="ex"></param>
        /// <returns></returns>
        private static Exception GetRootCauseException(Exception ex)
        {
            //AggregateException不支持传入ex.Message，默认有它自己的消息
            if (ex is AggregateException || ex is TargetInvocationException)
            {
                // A wrapper is peeled exactly one level and its inner exception is returned at
                // once, skipping the search below. For example, Aggregate → TargetInvocation →
                // IOException yields the TargetInvocationException.
                if (ex.InnerException != null)
                    return ex.InnerException;
            }

            //取出自定义异常
            var serviceException = TryGetException<ServiceException>(ex);
            if (serviceException != null)
                return serviceException;

            // With no wrapper or ServiceException in reach, the deepest exception is the cause.
            var rootException = ex;
            while (rootException.InnerException != null)
            {
                rootException = rootException.InnerException;
            }

            return rootException;
        }
    }
}
