/*
 * Sends raw print jobs over TCP through a socket client, using the configured IP address and port,
 * where a port of 0 means 9100. ConnectAsync checks that an address is set, then retries OpenAsync
 * up to RetryCount times. OpenAsync closes any previous socket and opens a new one on a
 * thread-pool thread. SendAsync reconnects once, without retries, when the socket is not
 * connected, then writes under the shared semaphore. The printer and paper-sensor states are read
 * before every write and serve only to log the cause of a failed write.
 */
using Printer.HardwareDevice.Interface;
using Printer.HardwareDevice.Paramter.Connect;
using Printer.HardwareDevice.WindosAPI;
using System;
using System.Net;
using System.Net.Sockets;
using System.Threading.Tasks;

namespace Printer.HardwareDevice.Device.Channel
{
    public class NetWorkChannel : ChannelBase, ICommunicationChannel, IDisposable
    {
        private NetWorkConnect _connect;
        /// <summary>
        /// A single socket client is reused across reconnects, and IsConnected is read straight
        /// from it.
        /// </summary>
        SocketClient socket = new SocketClient();

        public NetWorkChannel(NetWorkConnect connect) : base(connect)
        {
            if (connect == null)
            {
                _logger.Warn("NetWorkChannel连接参数无效", nameof(connect));
                throw new ArgumentException("SerialPortConnect连接参数无效", nameof(connect));

            }
            _connect = connect;
        }
        public bool IsConnected { get => socket.IsConnected; }

        public void CloseConnect()
        {
            socket.Close();
        }

        /// <summary>
        /// 初始化
        /// </summary>
        /// <returns></returns>
        public async Task<bool> ConnectAsync()
        {
            // A null or empty address throws instead of returning false, so callers see a
            // configuration error rather than a failed connection.
            if (string.IsNullOrEmpty(_connect.IPAddress))
            {
                _logger.Warn("网络连接参数无效", nameof(_connect));
                throw new ArgumentException("网络连接参数无效", nameof(_connect));
            }
            for (int i = 0; i < _connect.RetryCount; i++)
            {
                if (await OpenAsync())
                {
                    return true;
                }
                _logger.Warn($"连接失败，正在重试... ({i + 1}/{_connect.RetryCount})");
                await Task.Delay(_connect.RetryDelay);
            }
            return false;
        }


        private async Task<bool> OpenAsync()
        {

            // Task.Run moves the blocking close and open calls off the caller's thread.
            return await Task.Run(async () =>
            {
                socket.Close();

                // OpenSocket catches its own errors and returns false when the connect fails, so
                // a failed open is reported as such and ConnectAsync retries it.
                return socket.OpenSocket(_connect.IPAddress, _connect.Port == 0 ? 9100 : _connect.Port);
            });


          
        }

        /// <summary>
        /// The finalizer passes false, so it leaves the socket alone; only an explicit Dispose
        /// closes it.
        /// </summary>
        ~NetWorkChannel()
        {
            Dispose(false);
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                socket.Close();
            }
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

            if (len < 0 || len > data.Length)
            {
                throw new ArgumentOutOfRangeException(nameof(len));
            }
            // Only one OpenAsync attempt is made here, without the retry loop or delay of
            // ConnectAsync. If it fails, nothing is written.
            if (!IsConnected)
            {//如果没有连接则重新连接一次 不重试

                if (!await OpenAsync())
                {
                    return false;
                }
            }
            return await SendDataAsync(data, len);
        }

        protected override async Task<bool> SendDataAsync(byte[] data, int len)
        {
            await _semaphore.WaitAsync();
            try
            {

                // Both status reads happen before the job is sent, so they describe the printer as
                // it was just before the write.
                var paperpinter = socket.CheckPaperSensorStatus();
                var classInfo = socket.CheckPrinterStatus();
                // FirstBytes trims the buffer to len bytes. For example, a 512-byte buffer with
                // len 100 sends a new 100-byte array.
                var result = socket.SendPrintJob(FirstBytes(data, len));
                if (!result)
                {
                    // A non-normal state only adds a log line. Both branches return false, since
                    // result is already false here.
                    if (paperpinter != HardwareDevice.WindosAPI.Enums.PrinterStatus.NORMAL || classInfo != HardwareDevice.WindosAPI.Enums.PrinterStatus.NORMAL)
                    {
                        //其他错误 例如打印工作也未开启，usb设备连接异常打印机ip
                       
                            _logger.Error($"打印机状态异常 打印机状态 {classInfo} 打印机纸张状态{paperpinter}");
                            return false;
                        
                    }

                }
                return result;
            }
            catch (Exception ex)
            {
                _logger.Error(ex, "网口发送数据出错");
                return false;
            }
            finally
            {
                _semaphore.Release();
            }

        }

        public Task Init()
        {
            return Task.FromResult(0);
        }

        public void InitCmd()
        {
            return;
        }
    }
}
