/*
 * Forwards the promotion engine's log calls to an NLog logger named Promotion, so its output can
 * be routed separately by that name. Both Error overloads hand NLog the exception first and the
 * message second; the exception may be null.
 */
using NLog;
using Promotion.Interface;
using System;

namespace Cashier.Service.Promotion
{
    /// <summary>
    /// 促销计算组件的日志，写入NLog
    /// </summary>
    public class PromotionLogger : IPromotionLogger
    {
        private static readonly Logger _logger = LogManager.GetLogger("Promotion");

        public void Debug(string message)
        {
            _logger.Debug(message);
        }

        public void Info(string message)
        {
            _logger.Info(message);
        }

        public void Warn(string message)
        {
            _logger.Warn(message);
        }

        public void Error(string message, Exception? ex = null)
        {
            _logger.Error(ex, message);
        }

        public void Error(Exception? ex, string message)
        {
            _logger.Error(ex, message);
        }
    }
}
