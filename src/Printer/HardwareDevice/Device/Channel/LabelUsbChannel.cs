/*
 * Sends label data to a USB printer. The printer is found by matching vendor ID, product ID and
 * serial number against the symbolic links of the enumerated hardware devices. OpenAsync picks the
 * matching device, opens it through the Windows API wrapper and sets the connected flag, and
 * ConnectAsync retries that up to RetryCount times unless already connected. A write counts only
 * if it reports success and moves exactly the requested number of bytes. Otherwise the
 * two-argument SendAsync restarts the spooler, closes, reconnects and writes once more.
 */
using Printer.HardwareDevice.Helper;
using Printer.HardwareDevice.Interface;
using Printer.HardwareDevice.Model;
using Printer.HardwareDevice.Paramter.Connect;
using Printer.HardwareDevice.WindosAPI;
using Printer.HardwareDevice.WindosAPI.Enums;
using System.Runtime.InteropServices;

namespace Printer.HardwareDevice.Device.Channel
{
    public class LabelUsbChannel : ChannelBase, ICommunicationChannel, IDisposable
    {
        private readonly UsbConnect _connect;
        private bool _isConnected = false;
        public WindowsAPI _api = new WindowsAPI();
        public LabelUsbChannel(UsbConnect usb) : base(usb)
        {

            _connect = usb;
        }
        public bool IsConnected { get => _isConnected;  }

        public void CloseConnect()
        {
                // The flag is cleared first, so the next ConnectAsync reopens the device instead
                // of returning at once.
                _isConnected = false;
                 _api.Close();
          
 

               
           
        }

        public async Task<bool> ConnectAsync()
        {
            if (IsConnected)
            {
               return  await Task.FromResult(true);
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
                // An empty device list fails this attempt without throwing, and ConnectAsync waits
                // and tries again.
                var list = FindHardwareDevice.CatchAllDevice(true, false);
                if (list.Count == 0)
                {
                    _logger.Error("没有可以使用的硬件设备");
                    return false;
                }

                List<string> deviceKeyValue = new List<string>();
                // Every device is checked, and the last one whose link contains "VID_" plus Vid,
                // "PID_" plus Pid, and the Sno text wins. If none match, deviceKeyValue stays an
                // empty list.
                foreach (var device in list)
                {
                    if (device.mSymbolicLink.Contains("VID_" + _connect.Vid) &&
                        device.mSymbolicLink.Contains("PID_" + _connect.Pid) && device.mSymbolicLink.Contains(_connect.Sno))
                    {
                        deviceKeyValue = device.mLstSymbolicLink;
                    }
                }

                // Open's return value is not read, so the attempt succeeds whenever Open does not
                // throw.
                _api.Open(deviceKeyValue);
                _isConnected = true;
                return await Task.FromResult(true);
            }
            catch (Exception ex)
            {
                _logger.Error(ex, "lib打开usb失败");
                return await Task.FromResult(false);
            }
        }

        public void Dispose()
        {

        }


        public async Task<bool> SendAsync(byte[] data)
        {
            // Calls SendDataAsync directly with the full length, bypassing the argument checks and
            // the retry in the overload below.
            return await SendDataAsync(data, data.Length);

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
            bool  result= await SendDataAsync(data, len);
            if (!result)
            {
                // Captured before RecoverPrintService and CloseConnect make further calls.
                var code = Marshal.GetLastWin32Error();
                RecoverPrintService();
                _logger.Error("打印失败：" + code);
                CloseConnect();

                // Reconnects because CloseConnect cleared the flag. The retry's result is returned
                // whatever ConnectAsync reports.
                await ConnectAsync();
                result= await SendDataAsync(data, len);
            }
            return result;
        }

        protected override async Task<bool> SendDataAsync(byte[] data, int len)
        {
            await _semaphore.WaitAsync();
            try
            {
               uint actualWriteLen = 0;
               // The API reports the bytes it actually wrote through actualWriteLen. Because it
               // starts at 0, a successful call that never sets it counts as a short write
               // whenever len is above 0.
               bool result =  _api.DataWrite(data, (uint)len, ref actualWriteLen);
                if (result)
                {
                    // A write that reports success but moves fewer bytes than the requested length
                    // counts as failure. For example, 60 of 100 bytes gives false, and the retry
                    // writes all 100 again. The status values are read only for the log.
                    if (actualWriteLen != len)
                    {
                        //其他错误 例如打印工作也未开启，usb设备连接异常打印机ip
                        PrinterStatus printerStuat = _api.CheckPrinterStatus();
                        PrinterStatus printerStuat1 = _api.CheckPaperSensorStatus();
                        if (printerStuat1 != PrinterStatus.NORMAL||printerStuat!= PrinterStatus.NORMAL)
                        {
                            _logger.Error($"打印机状态异常 打印机状态 {printerStuat} 打印机纸张状态{printerStuat1}");

                        }
                        result = false;
                    }
                }
                return result;
            }
            catch (Exception ex)
            {
                // An exception from the write or the status checks is logged and reported as a
                // failed write, so the caller's retry path runs.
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
