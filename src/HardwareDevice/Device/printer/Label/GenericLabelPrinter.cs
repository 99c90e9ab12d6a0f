/*
 * Prints an image file on a label printer through a WindowChannel's GDI print events. PrintImage
 * stores the path, asks the channel to start a job by sending an empty payload, and then awaits a
 * TaskCompletionSource that the end-print handler completes, with a 30-second limit. The
 * print-page handler takes the stored path once under the lock and draws it at the page origin.
 * With any other channel type no handlers are attached, so PrintImage returns only on timeout or
 * exception.
 */
using Printer.HardwareDevice.Device.Channel;
using Printer.HardwareDevice.Device.Printer;
using Printer.HardwareDevice.Interface;
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Printing;
using System.Threading.Tasks;

namespace HardwareDevice.Device.printer.Label
{
    public class GenericLabelPrinter : PrinterBase
    {
        /// <summary>
        /// Path passed from PrintImage to the page handler. It is read and cleared under _lockObj
        /// so that each path is drawn at most once.
        /// </summary>
        private string _currentPrintImage;
        /// <summary>
        /// Created per PrintImage call and nulled in its finally block; the end-print handler uses
        /// ?. so an event arriving outside a call is ignored.
        /// </summary>
        private TaskCompletionSource<bool> _printTaskSource;
        private readonly object _lockObj = new object();

        public GenericLabelPrinter(ICommunicationChannel channel) : base(channel)
        {
            if (_channel is WindowChannel imageChannel)
            {
                // 订阅打印页事件（GDI 实际绘制）
                imageChannel.PrintPage += OnWindowPrintPage;
                // 订阅打印结束事件（触发异步完成）
                imageChannel.EndPrint += OnWindowEndPrint;
            }
        }

        private void OnWindowEndPrint(object sender, PrintEventArgs e)
        {
            bool success = !e.Cancel;
            // TrySetResult rather than SetResult, so an end event arriving after a timeout has
            // already completed the source does not throw. A cancelled job reports false.
            _printTaskSource?.TrySetResult(success);
        }

        

        public void SetSize(int _devicePaperWidth, int _devicePaperHeight)
        {
            if(_channel is WindowChannel windowChannel)
            {
                // Has no effect unless the channel is a WindowChannel.
                windowChannel.SetPaperSize(_devicePaperWidth, _devicePaperHeight);
            }
        }
        /// <summary>
        /// 使用 Windows 打印图像。
        /// </summary>
        /// <param name="bitmap">要打印的图片路径</param>
        /// <returns>是否打印成功</returns>
        public async Task<bool> PrintImage(string bitmap)
        {
            if (bitmap == null) throw new ArgumentNullException(nameof(bitmap));
            lock (_lockObj)
            {
                _currentPrintImage = bitmap;
            }
            // Created before SendAsync so that an end-print event raised during the send finds a
            // source to complete.
            _printTaskSource = new TaskCompletionSource<bool>();
            try
            {
                // 触发异步打印流程
                await _channel.SendAsync(new byte[0]); // 空数据不影响
                                                       // 等待结果，设置超时以免永久阻塞（可按需要调整超时时间）
                var timeoutTask = Task.Delay(TimeSpan.FromSeconds(30));
                // Whichever finishes first wins: the end-print result or the 30-second delay.
                var completedTask = await Task.WhenAny(_printTaskSource.Task, timeoutTask);
                if (completedTask == timeoutTask)
                {
                    // Completing the source here turns any later end-print event into a no-op.
                    _printTaskSource.TrySetResult(false);
                    return false;
                }
                return await _printTaskSource.Task;
            }
            catch (Exception ex)
            {
                _logger?.Error(ex, $"打印异常: {ex.Message}");
                _printTaskSource.TrySetResult(false);
                return false;
            }
            finally
            {
                _printTaskSource = null;
            }
        }

        /// <summary>
        /// GDI 打印页事件处理：绘制图像到页面
        /// </summary>
        private void OnWindowPrintPage(object sender, PrintPageEventArgs e)
        {
            string imagePath;
            lock (_lockObj)
            {
                imagePath = _currentPrintImage;
                _currentPrintImage = null; // 防止重复打印
            }
            if (imagePath == null)
            {
                // A page event with no stored path, such as a second page event for the same job,
                // cancels the job.
                e.Cancel = true;
                return;
            }

            try
            {
                Graphics g = e.Graphics;
                // 设置高质量绘制参数
                g.InterpolationMode = InterpolationMode.HighQualityBicubic;
                g.SmoothingMode = SmoothingMode.HighQuality;
                g.CompositingQuality = CompositingQuality.HighQuality;

                // 从页面左上角开始绘制
                int x = 0;
                int y = 0;

                // 加载并绘制图像
                using (Image img = Image.FromFile(imagePath))
                {
                    // Drawn at the image's own size from the top-left corner; nothing here scales
                    // it to the paper set by SetSize.
                    g.DrawImage(img, x, y);
                }

                // 只有一页
                e.HasMorePages = false;
            }
            catch (Exception ex)
            {
                _logger?.Error($"GDI 打印失败: {ex.Message}");
                e.Cancel = true;
            }
        }
        public override string DeviceId { get; }

        public override Task Init()
        {
            return _channel.Init();
        }

        public override void InitCmd()
        {
            _channel.InitCmd();
        }

        /// <summary>
        /// Sends a fixed two-byte command without awaiting the returned task, so send errors are
        /// not observed here.
        /// </summary>
        public void Print()
        {
            _channel.SendAsync(new byte[] { 0x1B, 0x40 });
        }

        /// <summary>
        /// Start does nothing and always reports success, and End is empty; setup happens in Init
        /// and InitCmd through the channel.
        /// </summary>
        public override bool Start() => true;

        public override void End()
        {

        }
    }
}
