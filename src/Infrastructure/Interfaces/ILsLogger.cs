using System;

namespace Infrastructure.Interfaces
{
    /// <summary>
    /// Logging contract. Check the matching Is*Enabled flag first to avoid building a message for a
    /// disabled level. The two Error overloads take message and exception in opposite order. Only
    /// Error(message, ex) lets the exception be left out.
    /// </summary>
    public interface ILsLogger
    {
        /// <summary>
        /// 是否允许输出Fatal级别的日志
        /// </summary>
        bool IsFatalEnabled { get; }
        /// <summary>
        ///  是否允许输出ERROR级别的日志
        /// </summary>
        bool IsErrorEnabled { get; }
        /// <summary>
        /// 是否允许输出WARNING级别的日志
        /// </summary>
        bool IsWarnEnabled { get; }
        /// <summary>
        /// 是否允许输出INFORMATION级别的日志
        /// </summary>
        bool IsInfoEnabled { get; }
        /// <summary>
        /// 是否允许输出DEBUG级别的日志
        /// </summary>
        bool IsDebugEnabled { get; }
        /// <summary>
        /// 是否允许输出TRACE级别的日志
        /// </summary>
        bool IsTraceEnabled { get; }

        /// <summary>
        /// 输出DEBUG日志
        /// </summary>
        /// <param name="message">日志信息</param>
        void Debug(string message);

        /// <summary>
        /// 输出INFORMATION日志
        /// </summary>
        /// <param name="message">日志信息</param>
        void Info(string message);
        /// <summary>
        /// 输出WARNING日志
        /// </summary>
        /// <param name="message">日志信息</param>
        void Warn(string message);
        /// <summary>
        /// 输出Error日志
        /// </summary>
        /// <param name="message">日志信息</param>
        void Error(string message, Exception ex = null);
        /// <summary>
        /// 输出Error日志
        /// </summary>
        /// <param name="message">日志信息</param>
        void Error(Exception ex, string message);

        /// <summary>
        /// 输出TRACE日志
        /// </summary>
        /// <param name="message">日志信息</param>
        void Trace(string message);

    }
}
