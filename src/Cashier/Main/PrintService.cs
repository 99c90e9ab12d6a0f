/*
 * Runs the printer service's template synchronization as a blocking call and logs any failure.
 */
using System;
using NLog;
using Printer.Core.Interface;

namespace Cashier.Main
{
    /// <summary>
    /// 小票打印模板：从服务端同步收银与系统打印模板到本地库
    /// </summary>
    public class PrintService
    {
        /// <summary>
        /// One static logger is shared by all instances.
        /// </summary>
        private static readonly Logger _logger = LogManager.GetCurrentClassLogger();
        private readonly IPrinterModulsService _printerModulsService;

        public PrintService(IPrinterModulsService printerModulsService)
        {
            // The injected service does the actual template download and storage.
            _printerModulsService = printerModulsService;
        }

        /// <summary>
        /// 同步获取打印模板，等待完成后返回；失败只记录日志
        /// </summary>
        public void GetPrintTemplates()
        {
            try
            {
                // GetAwaiter().GetResult() blocks the caller until synchronization ends and
                // rethrows the original exception rather than an AggregateException.
                _printerModulsService.PrintTemplatesSynchronization().GetAwaiter().GetResult();
            }
            catch (Exception ex)
            {
                // Failure is only logged; the caller cannot tell whether templates were updated.
                _logger.Error(ex, "获取小票打印模板失败");
            }
        }
    }
}
