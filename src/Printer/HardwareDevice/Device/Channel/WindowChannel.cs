/*
 * Prints on a Windows printer in two ways. One is a System.Drawing PrintDocument built by Init
 * from WindowConnect, whose BeginPrint, PrintPage and EndPrint events are passed on to this
 * class's events so callers draw the pages. The other is DriverAPI for raw bytes. IsConnected
 * needs both valid printer settings and a successful driver open. SendDataAsync with len 0 starts
 * a document print, and any other len sends bytes after checking driver status and queue length;
 * Dispose unhooks the document and restarts the print spooler, clearing its queue files.
 */
using HardwareDevice.Interface;
using Printer.HardwareDevice.Common.Constant;
using Printer.HardwareDevice.Interface;
using Printer.HardwareDevice.Paramter.Connect;
using Printer.HardwareDevice.WindosAPI;
using Printer.HardwareDevice.WindosAPI.Enums;
using System;
using System.Diagnostics;
using System.Drawing.Printing;
using System.IO;
using System.Threading.Tasks;

namespace Printer.HardwareDevice.Device.Channel
{
    public class WindowChannel : ChannelBase, ICommunicationChannel, IDisposable
    {
        private bool _disposed =false;
        private readonly WindowConnect _connect;
        public DriverAPI _api = new DriverAPI();
        private PrintDocument _document = new PrintDocument();
        public bool IsDriverConnected {get; set;}
        public bool IsConnected => _document.PrinterSettings.IsValid && IsDriverConnected;
        /// <summary>
        /// More than 200 jobs in the driver queue makes SendDataAsync refuse to send.
        /// </summary>
        private readonly int _maxdrivejobs = 200;
        public event PrintPageEventHandler PrintPage;
        public event PrintEventHandler BeginPrint;
        public event PrintEventHandler EndPrint;
        public WindowChannel(WindowConnect windowConnect) : base(windowConnect)
        {
            _connect = windowConnect;
        }
   
        public void CloseConnect()
        {
            // CloseConnect drops the document; a later ConnectAsync finds null and rebuilds it
            // with Init.
            if (_document != null)
            {
                _document.PrintPage -= _document_PrintPage;
                _document.BeginPrint -= Document_BeginPrint;
                _document.EndPrint -= Document_EndPrint;
                _document.Dispose();
                _document = null;
            }
            _api.Close();
        }

        /// <summary>
        /// 连接设备
        /// </summary>
        /// <returns></returns>
        public async Task<bool> ConnectAsync()
        {
            if (_document == null)
            {
                await Init();
            }
            // OpenAsync reports true whatever the driver returns, so the loop ends on its first
            // pass. The driver result is kept in IsDriverConnected and shows through IsConnected.
            for (int i = 0; i < _connect.RetryCount; i++)
            {
                if (await OpenAsync())
                {
                    return true;
                }
                _logger.Warn($"{_connect.DeviceName}连接失败，正在重试... ({i + 1}/{_connect.RetryCount})");
                await Task.Delay(_connect.RetryDelay);
            }

            return false;
        }

        private async Task<bool> OpenAsync()
        {
            return await Task.Run(() =>
            {
               IsDriverConnected= _api.Open(_connect.DeviceName);
               return true;
            });
        }

        ~WindowChannel()
        {
            // The finalizer path only marks the object disposed; unhooking the document and
            // clearing the queue happen only through Dispose().
            Dispose(false);
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// 强制重启打印机服务并清理队列（历史数据）
        /// </summary>
        public void ForceClearPrintQueue()
        {
            // Stops the spooler service with net, deletes every file in its queue folder, then
            // starts the service again, waiting for each command to end. This affects every
            // printer on the machine, and net needs administrator rights to control services. Exit
            // codes are not checked. Files that cannot be deleted are skipped, and other failures
            // are logged.
            try
            {
                // 停止打印池服务
                var stopProcess = new Process()
                {
                    StartInfo = new ProcessStartInfo()
                    {
                        FileName = "net",
                        Arguments = "stop spooler",
                        UseShellExecute = false,
                        CreateNoWindow = true
                    }
                };
                stopProcess.Start();
                stopProcess.WaitForExit();

                // 删除残留打印任务文件
                string spoolPath = @"C:\Windows\System32\spool\PRINTERS";
                if (Directory.Exists(spoolPath))
                {
                    foreach (var file in Directory.GetFiles(spoolPath))
                    {
                        try { File.Delete(file); } catch { /* 忽略无法删除的文件 */ }
                    }
                }
                
                // 重启打印池服务
                var startProcess = new Process()
                {
                    StartInfo = new ProcessStartInfo()
                    {
                        FileName = "net",
                        Arguments = "start spooler",
                        UseShellExecute = false,
                        CreateNoWindow = true
                    }
                };
                startProcess.Start();
                startProcess.WaitForExit();
            }
            catch (Exception ex)
            {
                _logger?.Error("强制清理打印队列失败: " + ex.Message);
            }
        }

        protected virtual void Dispose(bool disposing)
        {
            if (_disposed) return;

            if (disposing)
            {
                // 释放托管资源
                if (_document != null)
                {
                    // Runs only while a document exists. Dispose after CloseConnect, which already
                    // dropped the document, therefore unhooks nothing and skips the queue
                    // clearing.
                    _document.PrintPage -= _document_PrintPage;
                    _document.BeginPrint -= Document_BeginPrint;
                    _document.EndPrint -= Document_EndPrint;
                    _document.Dispose();
                    _document = null;

                    // 强制清理队列
                    ForceClearPrintQueue();
                }
            }

            _disposed = true;
        }

        private void Document_EndPrint(object sender, PrintEventArgs e)
        {
            EndPrint?.Invoke(sender, e);
        }

        public void SetPaperSize(int _devicePaperWidth, int _devicePaperHeight)
        {
            // Stored on the config, so it takes effect at the next Init. PaperSize units are
            // hundredths of an inch, so 400 by 300 is 4 by 3 inches.
            _connect.PaperSize = new PaperSize(PaperKind.Custom.ToString(), _devicePaperWidth, _devicePaperHeight);
       
        }

        public int HardMarginX => _hardMarginX;

        public int HardMarginY => _hardMarginY;
        /// <summary>
        /// Hard margins stay 0 except on the A4 portrait path of Init.
        /// </summary>
        private int _hardMarginX =0, _hardMarginY =0;
        public Task Init()
        {
            // Re-init unhooks and disposes the previous document before replacing it, so handlers
            // are never attached twice.
            if (_document != null)
            {
                _document.PrintPage -= _document_PrintPage;
                _document.BeginPrint -= Document_BeginPrint;
                _document.EndPrint -= Document_EndPrint;
                _document.Dispose();
            }

            _document = new PrintDocument();
            _document.PrinterSettings.PrinterName = _connect.DeviceName;
            // With OriginAtMargins false and zero margins, page drawing starts at the corner of
            // the printable area. The hard margins recorded below tell callers how much of the
            // sheet that corner is offset from its edge.
            _document.OriginAtMargins = false;
            _document.DefaultPageSettings.Margins = new Margins(0, 0, 0, 0);
            _document.DefaultPageSettings.PaperSize = _connect.PaperSize;
            _document.DefaultPageSettings.Landscape = _connect.Landscape;
            _document.DocumentName = _connect.DocumentName;

            // A4 portrait replaces the configured size with the first A4 entry the printer lists;
            // if there is none, the configured size stays. The hard margins are read in either
            // case and rounded to whole hundredths of an inch.
            if (_connect.IsA4Paper && !_connect.Landscape)
            {
                foreach (PaperSize paperSize in _document.PrinterSettings.PaperSizes)
                {
                    if (paperSize.Kind == PaperKind.A4)
                    {
                        _document.DefaultPageSettings.PaperSize = paperSize;

                        if (_logger.IsDebugEnabled)
                            _logger.Debug("当前为A4标签纸，且设备支持，直接设置为A4纸张");

                        break;
                    }
                }

                _hardMarginX = Convert.ToInt32(_document.DefaultPageSettings.HardMarginX);
                _hardMarginY = Convert.ToInt32(_document.DefaultPageSettings.HardMarginY);
            }

            if (_connect.DebugPrintToFile)
            {
                _document.PrinterSettings.PrintFileName = _connect.PrintFileName;
                _document.PrinterSettings.PrintToFile = _connect.DebugPrintToFile;
            }

            _document.PrintPage += _document_PrintPage;
            _document.BeginPrint += Document_BeginPrint;
            _document.EndPrint += Document_EndPrint;
            // StandardPrintController prints without a progress dialog.
            var controller = new StandardPrintController();
            _document.PrintController = controller;

            _logger.Debug(
                $@"标签打印--打印机已初始化，打印机名称：{_connect.DeviceName}，页面设置：{_document.DefaultPageSettings.PaperSize}。" +
                $"不可打印区域：物理左右边距：{_hardMarginX}，物理上下边距：{_hardMarginY}");


            return Task.FromResult(true);
        }
        private void Document_BeginPrint(object sender, PrintEventArgs e)
        {
            this.BeginPrint?.Invoke(sender, e);
        }
        private void _document_PrintPage(object sender, PrintPageEventArgs e)
        {
            this.PrintPage?.Invoke(sender, e);
        }

        /// <summary>
        /// 发送数据
        /// </summary>
        /// <param name="data">指令</param>
        /// <returns></returns>
        public async  Task<bool> SendAsync(byte[] data)
        {

            return await SendAsync(data, data.Length);
        }

        public async Task<bool> SendAsync(byte[] data,int len)
        {
            return  await SendDataAsync(data, len);
        }

        protected override async Task<bool> SendDataAsync(byte[] data, int len)
        {
            // 处理len=0的特殊情况
            if (len == 0)
            {
                // The len 0 path prints the document on a thread-pool thread without taking the
                // semaphore and returns true once Print returns. An exception from Print reaches
                // the caller, since this path is outside the try.
                await Task.Run(() =>
                {
                    _document.Print();
                });
                return true;
            }

            await _semaphore.WaitAsync();
            try
            {
                
                // A non-zero status or more than 200 queued jobs returns false without calling
                // SendData; for example, 201 jobs gives false.
                var printInfo = _api.PrintInfo();
                var payload = FirstBytes(data, len);
                // 检查打印机状态
              
                if ((printInfo.Status != 0 || printInfo.Jobs > _maxdrivejobs)|| !_api.SendData(payload))
                {
                    return false;
                }
               
                return true;
            }
            catch (Exception ex)
            {
                _logger.Error(ex, "发送数据出错");
                return false;
            }
            finally
            {
                _semaphore.Release();
            }
        }

        public void InitCmd()
        {
        }
    }
}
