/*
 * Runs one receipt printer's print jobs. The constructor opens the device once, or leaves LPT and
 * COM devices to be opened per job. Unless the model is a test printer, it also starts a
 * background loop that takes PrinterSendContext jobs from ChannelTask one at a time. Each job goes
 * through PrintAsync, which picks the cloud, window or raw-byte path by the runtime type of
 * Printer; the cloud and window handlers are virtual and report false in this class. Failed jobs
 * are put back at the end of the queue a limited number of times. Close stops intake and releases
 * the connection once the loop has finished the queue.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Threading.Tasks;
using Printer.HardwareDevice.Device.Printer;
using NLog;
using Printer.Template.Interface;
using Printer.Model;
using Printer.Main.Models.Printer;

namespace Printer.Template.Receipt
{
    public class PrinterInstanceBase : IPrinter
    {
        protected static readonly Logger _logger = LogManager.GetCurrentClassLogger();
        /// <summary>
        /// The queue-draining loop. It stays null for test printers, which is how Close decides
        /// whether to wait before closing the connection.
        /// </summary>
        protected readonly Task _consumer;
        // 读取最大发送打印次数
        private int _maxFrequency = 2;
        public PrinterInstanceBase(PrinterBaseModel printer)
        {
            Printer = printer;

            // LPT and COM printers open their device inside DoPrintAsync for each job and close it
            // afterwards; every other printer opens it here, once. The returned task is not
            // awaited.
            if (Printer is not LPTReceiptPrinter && Printer is not COMReceiptPrinter)
            {
                CreateHardWare();
            }
            // Test printers get no consumer loop. Jobs added to ChannelTask for them stay queued,
            // while TestConsumeAsync prints directly.
            if (!Printer.IsTestPrint)
            {
                this._consumer = Task.Run(ConsumeAsync);
            }
            // Called without awaiting; the base version only marks the model online.
            FollowStatus();
        }


        /// <summary>
        /// Job queue shared by producers and the consumer loop. CompleteAdding in StopConsumer is
        /// what ends the loop.
        /// </summary>
        public BlockingCollection<PrinterSendContext> ChannelTask = new BlockingCollection<PrinterSendContext>();

        /// <summary>
        /// Prints one job directly, with no queue and no retry. Any exception is logged rather than
        /// thrown.
        /// </summary>
        public async Task TestConsumeAsync(PrinterSendContext context)
        {
            try
            {
                await PrintAsync(context);
            }
            catch (Exception e)
            {
                _logger.Error($"打印错误{e}{(context?.ToString())}");
            }
        }
        private async Task ConsumeAsync()
        {
            while (true)
            {
                PrinterSendContext context;
                try
                {
                    // Take blocks until a job arrives, so it runs on a pool thread. Once
                    // CompleteAdding has been called and the queue is empty, it throws
                    // InvalidOperationException, which ends the loop.
                    context = await Task.Run(() =>
                    {
                        return ChannelTask.Take();
                    }).ConfigureAwait(false);
                }
                catch (InvalidOperationException)
                {
                    break;
                }
                try
                {
                    //防止打印页面打印失败情况下，导致将所有打印请求全部发出去（重试）
                    var result = await PrintAsync(context);
                    // BuiltReceiptPrinter jobs are never retried. A retried job goes to the back
                    // of the queue, behind jobs added meanwhile. If adding has already been
                    // completed, Add throws and the catch below logs it.
                    if (!result && context.PrintFrequency < _maxFrequency && !(Printer is BuiltReceiptPrinter))
                    {
                        context.PrintFrequency++;
                        ChannelTask.Add(context);
                    }
                }
                catch (Exception e)
                {
                    _logger.Error($"打印错误{e}{(context?.ToString())}");
                }

            }
        }

        /// <summary>
        /// 文本打印提交
        /// </summary>
        /// <param name="context"></param>
        /// <returns></returns>
        private async Task<bool> PrintAsync(PrinterSendContext context)
        {
            var result = false;
            // Cloud jobs need non-empty PrintContent and window jobs need non-null PrintContent.
            // When that text is missing, the job falls through to sending context.Data as raw
            // bytes.
            if (Printer is CloudReceiptPrinter && !string.IsNullOrEmpty(context.PrintContent))
            {
                result = await HandleCloudPrintAsync(context.PrintContent);
            }
            else if (Printer is GenericReceiptPrinter && context.PrintContent != null)
            {
                result = await HandleWindowPrintAsync(context.PrintContent, context.PaperWidth, context.PaperHeight);
            }
            else
            {
                result = await DoPrintAsync(context.Data);
            }
            return result;
        }

        /// <summary>
        /// 网格打印
        /// </summary>
        /// <param name="bitmap"></param>
        /// <param name="paperWidth"></param>
        /// <returns></returns>
        protected virtual async Task<bool> HandleWindowPrintAsync(string bitmap, int paperWidth, int paperHeight)
        {
            return await Task.FromResult(false);
        }
        /// <summary>
        /// 云打印
        /// </summary>
        /// <param name="printContent"></param>
        /// <returns></returns>
        protected virtual async Task<bool> HandleCloudPrintAsync(string printContent)
        {
            return await Task.FromResult(false);
        }

        public PrinterBaseModel Printer { get; set; }

        /// <summary>
        /// 打印机大小
        /// </summary>
        public void SetPrinterSize()
        {
        }

        protected PrinterBase PrinterBase { get; set; }


        /// <summary>
        /// The base version does nothing and leaves PrinterBase unset. DoPrintAsync relies on it
        /// being assigned before the first job.
        /// </summary>
        protected virtual Task<bool> CreateHardWare()
        {
            return Task.FromResult(true);
        }

        /// <summary>
        /// 文本打印
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        public virtual async Task<bool> DoPrintAsync(List<byte> data)
        {
            bool result = false;
            try
            {

                // For LPT and COM the device is reopened for each job; this result is then
                // overwritten by the send result below.
                if (Printer is LPTReceiptPrinter || Printer is COMReceiptPrinter)
                {
                    result = await CreateHardWare();
                }
                // The calls Init, InitCmd, Start, SendAsync and End run in this order, and only
                // SendAsync's result becomes the method's result. A null PrinterBase throws here
                // and is logged as a failed job.
                await PrinterBase.Init();
                PrinterBase.InitCmd();
                PrinterBase.Start();
                result = await PrinterBase.SendAsync(data.ToArray());

                PrinterBase.End();
            }
            catch (Exception ex)
            {
                _logger.Error(ex, "打印流程执行失败");
                result = false;
            }
            finally
            {
                // Runs after success and failure alike, so LPT and COM connections opened for this
                // job are closed. Other printers keep theirs open until Close.
                if (Printer is LPTReceiptPrinter || Printer is COMReceiptPrinter)
                {
                    if (PrinterBase != null)
                    {
                        if (Printer is COMReceiptPrinter)
                        {
                            await Task.Delay(1000);
                        }
                        PrinterBase.CloseConnect();
                    }
                }
            }
            return result;
        }

        public virtual Task<bool> FollowStatus()
        {
            // Base status tracking: the printer is simply reported online and false is returned.
            Printer.Online = true;
            return Task.FromResult(false);
        }

        /// <summary>
        /// 当发送的时候,先预判通讯的模式是否可用用来进行异常提示
        /// </summary>
        public virtual bool IsExit(PrinterBaseModel printer)
        {
            return false;
        }

        /// <summary>
        /// 关闭对象
        /// </summary>
        public void Close()
        {
            // Completing the queue first lets the loop finish the jobs already queued. The
            // connection is then closed in a continuation after the loop ends, so a job in
            // progress is not cut off.
            StopConsumer();
            //硬件关闭
            if (_consumer != null)
            {
                _consumer.ContinueWith(_ => PrinterBase?.CloseConnect());
            }
            else if (PrinterBase != null)
            {
                PrinterBase.CloseConnect();
            }
        }

        /// <summary>
        /// 停止消费
        /// </summary>
        private void StopConsumer()
        {
            try
            {
                _logger.Info("关闭消费者");
                // Throws ObjectDisposedException if the collection was disposed. That and any
                // other exception are logged, so Close still goes on to close the connection.
                ChannelTask.CompleteAdding();
            }
            catch (Exception e)
            {
                _logger.Error(e, "打印机回收异常");
            }
        }
    }
}
