/*
 * Sends raw bytes to a USB printer through WindowsAPI after locating it among the devices reported
 * by FindHardwareDevice. OpenAsync picks the device whose symbolic link contains the configured
 * VID, PID and serial text, and ConnectAsync retries that. Writes are serialized by the base
 * class's semaphore. A short write triggers a status and paper check for the log, and a failed
 * SendAsync(data, len) recovers, reconnects and tries once more.
 */
using HardwareDevice.Interface;
using Printer.HardwareDevice.Device.Channel;
using Printer.HardwareDevice.Helper;
using Printer.HardwareDevice.Interface;
using Printer.HardwareDevice.Paramter.Connect;
using Printer.HardwareDevice.WindosAPI.Enums;
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Threading.Tasks;
using Printer.HardwareDevice.WindosAPI;

namespace Printer.HardwareDevice.Device.Channel
{
    public class UsbChannel : ChannelBase, ICommunicationChannel, IDisposable
    {

       
        public WindowsAPI _api = new WindowsAPI();
        private readonly UsbConnect _connect;
        private bool _isConnected;
        public UsbChannel(UsbConnect usb):base(usb)
        {
            _connect = usb;
        }


        public bool IsConnected => _isConnected;

        public void CloseConnect()
        {
            _isConnected = false;
            _api.Close();
        }

        /// <summary>
        /// 连接设备
        /// </summary>
        /// <returns></returns>
        public async Task<bool> ConnectAsync()
        {
            if (IsConnected)
            {
                return await Task.FromResult(true);
            }

            for (int i = 0; i < _connect.RetryCount; i++)
            {
                if (await OpenAsync())
                {
                    return true;
                }
                _logger.Warn($"usb连接失败，正在重试... ({i + 1}/{_connect.RetryCount})");
                await Task.Delay(_connect.RetryDelay);
            }

            return false;
        }

        private async Task<bool> OpenAsync()
        {
            try
            {
                var find = FindHardwareDevice.CatchAllDevice(true, false);
                if (find.Count == 0)
                {
                    _logger.Error("没有可以使用的硬件设备");
                    return false;
                }

                var usbDevice = new List<string>();
                foreach (var item in find)
                {
                    // All three substrings must appear. When several devices match, the last one
                    // wins; with no match, the empty list goes to Open.
                    if (item.mSymbolicLink.Contains("VID_" + _connect.Vid) &&
                        item.mSymbolicLink.Contains("PID_" + _connect.Pid) &&
                        item.mSymbolicLink.Contains(_connect.Sno))
                    {
                        usbDevice = item.mLstSymbolicLink;
                    }
                }

                _api.Open(usbDevice);
                // Connected status depends only on Open not throwing. Any exception is logged at
                // Info level and gives false.
                _isConnected = true;
                return await Task.FromResult(true);
            }
            catch (Exception ex)
            {
                _logger.Info(ex, "lib打开usb失败");
            }

            return await Task.FromResult(false);
        }

        public void Dispose()
        {
        }

        public async Task<bool> SendAsync(byte[] data)
        {
            // Goes straight to SendDataAsync, so it skips the argument checks and the recovery
            // path of the overload below.
            return await SendDataAsync(data, data.Length);
        }

        public async Task<bool> SendAsync(byte[] data, int len)
        {
            if (data == null) throw new ArgumentNullException(nameof(data));
            if (len < 0 || len > data.Length) throw new ArgumentOutOfRangeException(nameof(len));

            var result = await SendDataAsync(data, len);
            if (result) return result;

            // The Win32 error is read first, before the recovery calls can overwrite it.
            int error = Marshal.GetLastWin32Error();
            // Recovery runs RecoverPrintService, closes, reconnects, then sends once more and
            // returns that result as is. The result of ConnectAsync is not checked.
            RecoverPrintService();
            _logger.Error("打印失败：" + error);
            CloseConnect();
            await ConnectAsync();
            result = await SendDataAsync(data, len);
     
            return result;
        }

        protected override async Task<bool> SendDataAsync(byte[] data, int len)
        {
            await _semaphore.WaitAsync();
            try
            {
                UInt32 dwWrite = 0;
                var result = _api.DataWrite(data, (uint)len, ref dwWrite);
                // Success needs both a true return and a full write. With len 100 and 60 bytes
                // written, printer and paper status are queried, logged if either is not NORMAL,
                // and false is returned. A false return from DataWrite skips the status check.
                if (result && dwWrite!= len)
                {
                    var deviceStatus = _api.CheckPrinterStatus();
                    var paperStatus = _api.CheckPaperSensorStatus();
                    if (deviceStatus !=PrinterStatus.NORMAL || paperStatus != PrinterStatus.NORMAL)
                    {
                        _logger.Error($"打印机状态异常 打印机状态 {deviceStatus} 打印机纸张状态{paperStatus}");
                    }

                    result = false;
                }
                return result;


            }
            catch (Exception ex)
            {
                _logger.Error(ex, "[usb]发送数据出错");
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

        public override void InitCmd()
        {
            base.InitCmd();
        }
    }
}
