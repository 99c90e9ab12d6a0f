/*
 * Forwards each ILsLogger call to one NLog logger named "Cashier". The Is*Enabled properties pass
 * NLog's level checks straight through.
 */
using Infrastructure.Interfaces;
using NLog;
using System;

namespace Shared.Services.Service
{
    /// <summary>
    /// The program's logger behind ILsLogger: writes through NLog.
    /// </summary>
    public class LsLogger : ILsLogger
    {
        /// <summary>
        /// NLog returns one shared logger per name, so every instance writes alike, with levels and
        /// targets taken from NLog's configuration.
        /// </summary>
        private readonly Logger _logger = LogManager.GetLogger("Cashier");

        public bool IsFatalEnabled => _logger.IsFatalEnabled;
        public bool IsErrorEnabled => _logger.IsErrorEnabled;
        public bool IsWarnEnabled => _logger.IsWarnEnabled;
        public bool IsInfoEnabled => _logger.IsInfoEnabled;
        public bool IsDebugEnabled => _logger.IsDebugEnabled;
        public bool IsTraceEnabled => _logger.IsTraceEnabled;

        public void Debug(string message) => _logger.Debug(message);
        public void Info(string message) => _logger.Info(message);
        public void Warn(string message) => _logger.Warn(message);
        /// <summary>
        /// Both Error overloads call NLog with the exception first; when the exception is null,
        /// only the message is logged.
        /// </summary>
        public void Error(string message, Exception ex = null) => _logger.Error(ex, message);
        public void Error(Exception ex, string message) => _logger.Error(ex, message);
        public void Trace(string message) => _logger.Trace(message);
    }
}
