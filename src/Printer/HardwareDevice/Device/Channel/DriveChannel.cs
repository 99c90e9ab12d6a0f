/*
 * Sends raw print data through a driver-level API that addresses the printer by its configured
 * device name. Connecting runs the API's Open on a separate STA thread and gives up after 3
 * seconds, and ConnectAsync repeats that up to RetryCount times with RetryDelay between tries.
 * Each write first reads the printer's status and job count, and sends only when the status is 0
 * and at most 200 jobs are queued. A failed send restarts the print spooler, closes the handle,
 * reconnects, then tries the write once more.
 */
using Printer.HardwareDevice.Interface;
using Printer.HardwareDevice.Model;
using Printer.HardwareDevice.Paramter.Connect;
using Printer.HardwareDevice.WindosAPI;
using System.Threading;

namespace Printer.HardwareDevice.Device.Channel
{
    public class DriveChannel : ChannelBase, ICommunicationChannel, IDisposable
    {
        private bool _disposed = false;
        private ConnectionConfiguration _connect;
        public DriverAPI _api = new DriverAPI();
        /// <summary>
        /// Upper bound on the job count reported by PrintInfo: 200 queued jobs still allow a send,
        /// while 201 makes SendDataAsync return false.
        /// </summary>
        private readonly int _maxdrivejobs = 200;
        public DriveChannel(ConnectionConfiguration config) : base(config)
        {
            _connect = config;
        }
        public bool IsConnected { get; set; }

        public void CloseConnect()
        {
            _api.Close();
        }

        public async Task<bool> ConnectAsync()
        {
            // With RetryCount 3 this makes at most three OpenAsync attempts and still waits
            // RetryDelay after the last failure before returning false. A RetryCount of 0 or less
            // returns false at once.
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
                var tcs = new TaskCompletionSource<bool>();
            // Open runs on its own thread, which is set to single-threaded apartment before Start
            // because the apartment state can only be set before a thread starts.
            var thread = new Thread(() =>
            {
                try
                {
                    var result = _api.Open(_connect.DeviceName); 
                    IsConnected = result;
                    tcs.SetResult(result);
                }
                catch (Exception ex)
                {
                    tcs.SetException(ex);
                }
            });

            thread.SetApartmentState(ApartmentState.STA); 
            thread.Start();

            // If Open takes longer than 3000 ms the method returns false, but the thread keeps
            // running, and its later result still sets IsConnected.
            var timeout = Task.Delay(3000);
            if (await Task.WhenAny(tcs.Task, timeout) == timeout)
            {
                _logger?.Error("Open 超时 3 秒");
                return false;
            }

            // Reached only when the open finished first. Awaiting it rethrows any exception Open
            // raised, and that exception is logged as a failed open.
            try
            {
                return await tcs.Task;
            }
            catch (Exception ex)
            {  
                _logger?.Error("Open 异常", ex); 
                return false;
            }


        }
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
        }


        public async Task<bool> SendAsync(byte[] data)
        {

            return await SendAsync(data, data.Length);
        }
        public async Task<bool> SendAsync(byte[] data, int len)
        {
            if (data == null)
            {
                throw new ArgumentNullException(nameof(data));
            }

            // len may run from 0 up to data.Length. A value outside that range throws before any
            // I/O.
            if (len < 0 || len > data.Length)
            {
                throw new ArgumentOutOfRangeException(nameof(len));
            }
            bool result = await SendDataAsync(data, len);
            if (!result)
            {
                // Recovery order: make sure the spooler runs, close the handle, reconnect, then
                // write once more. ConnectAsync's result is not checked, so the second write alone
                // decides the return value.
                RecoverPrintService();
                CloseConnect();
                await ConnectAsync();
               
                 result = await SendDataAsync(data, len);
            }
                return result;
        }

        protected override async Task<bool> SendDataAsync(byte[] data, int len)
        {
            // The semaphore is released in finally, so an exception from PrintInfo or SendData
            // does not leave later sends blocked.
            await _semaphore.WaitAsync();
            
            
                
                try
            {
                //检查打印是不是在工作
                DevicePrintInfo devicePrintInfo = _api.PrintInfo();
                // A nonzero status or too many queued jobs returns false without writing, which
                // sends SendAsync down its recovery path.
                if (devicePrintInfo.Status == 0&&devicePrintInfo.Jobs <= _maxdrivejobs)
                {
                   return _api.SendData(FirstBytes(data, len));

                }
                return false;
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

        public virtual Task Init()
        {
            return Task.FromResult(0);
        }

        /// <summary>
        /// Declared without override, so it hides ChannelBase.InitCmd. A call through a ChannelBase
        /// reference runs the base method instead.
        /// </summary>
        public void InitCmd()
        {
            return;
        }
    }
}
