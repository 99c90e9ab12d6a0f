/*
 * Drives an Argox label printer over USB through the native functions wrapped by ArgoxPPLA_Dll.
 * ConnectAsync retries OpenAsync, which finds the device, reads its product string and opens the
 * printer with it; _isConnected then records success until CloseConnect. Init sends unit, media,
 * sensor and label settings taken from the connection's LabelInfo. Writes go through A_WriteData
 * one at a time under the base class's semaphore.
 */
using HardwareDevice.Enums;
using HardwareDevice.Interface;
using Printer.HardwareDevice.Device.Channel;
using Printer.HardwareDevice.Helper;
using Printer.HardwareDevice.ImportDll;
using Printer.HardwareDevice.Interface;
using Printer.HardwareDevice.Paramter.Connect;
using System;
using System.Text;
using System.Threading.Tasks;

namespace Printer.HardwareDevice.Device.Channel.Label
{
    public class ArgoxPPLA_dll_Channell : ChannelBase, ICommunicationChannel, IDisposable
    {
        private readonly UsbConnect _connect;
        private bool _isConnected;
        private Encoding encAscII = Encoding.ASCII;
        private const double CoordinateFactor = 1.230263157894737;


        public ArgoxPPLA_dll_Channell(UsbConnect usb) : base(usb)
        {
            _connect = usb;
        }

        public bool IsConnected => _isConnected;

        public void CloseConnect()
        {
            _isConnected = false;
            ArgoxPPLA_Dll.A_ClosePrn();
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

            // Makes up to RetryCount attempts and waits RetryDelay after every failure, including
            // the last. A RetryCount of zero returns false with no attempt.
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
            // The native calls run on a thread-pool thread. Every exception, including those
            // thrown here for a missing printer, is logged and turned into false so that
            // ConnectAsync can retry.
            return await Task.Run(() =>
            {
                try
                {
                    
                    // A buffer length of zero or less is treated as no printer present.
                    if (ArgoxPPLA_Dll.A_GetUSBBufferLen() <= 0)
                    {
                        throw new Exception("未找到打印机");
                    }

                    var strBuf = new byte[128];
                    int iVendor = 128;
                    int iProduct = 128;
                    byte[] vendorBuffer = new byte[iVendor];
                    byte[] productBuffer = new byte[iProduct];

                    ArgoxPPLA_Dll.A_EnumUSB(strBuf);
                    // Information is read for device index 1 only, and iProduct is overwritten
                    // with the real length of the product string.
                    ArgoxPPLA_Dll.A_GetUSBDeviceInfo(1, vendorBuffer, out iVendor, productBuffer, out iProduct);

                    // Only the first iProduct bytes are decoded as ASCII. Any non-zero return from
                    // A_CreatePrn counts as failure.
                    if (ArgoxPPLA_Dll.A_CreatePrn(12, encAscII.GetString(productBuffer, 0, iProduct)) != 0)
                    {
                        throw new Exception("未找到打印机");
                    }

                    _isConnected = true;
                    return true;
                }
                catch (Exception ex)
                {
                    _logger.Error(ex, "打开usb失败");
                    return false;
                }
            });
        }

        /// <summary>
        /// Dispose releases nothing, so the printer stays open until CloseConnect.
        /// </summary>
        public void Dispose()
        {
        }

        public async Task<bool> SendAsync(byte[] data)
        {
            return await SendDataAsync(data, 0);
        }

        public async Task<bool> SendAsync(byte[] data, int len)
        {
            if (data == null) throw new ArgumentNullException(nameof(data));
            if (len < 0 || len > data.Length) throw new ArgumentOutOfRangeException(nameof(len));

            // A closed channel returns false here rather than throwing.
            if (!IsConnected)
            {
                _logger.Warn("网络连接未建立或已断开，无法发送数据");
                return false;
            }

            return await SendDataAsync(data, len);
        }

        protected override async Task<bool> SendDataAsync(byte[] data, int len)
        {
            // The base class's semaphore keeps writes from overlapping. It is released in finally
            // even when the native call throws.
            await _semaphore.WaitAsync();
            try
            {
                if (len == 0)
                {
                    // On the text path all the bytes go out through the Argox printer opened in
                    // OpenAsync. Otherwise the first len bytes go out.
                    return ArgoxPPLA_Dll.A_WriteData(1, data, data.Length) == 0;
                }
                // A return of 0 from A_WriteData is success; anything else, or an exception,
                // becomes false.
                return ArgoxPPLA_Dll.A_WriteData(1, data, len) == 0;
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
		public Task Init()
        {
            ArgoxPPLA_Dll.A_Set_Unit('m');
            // Black-mark media selects 2 here and sensor mode 'r' below; any other media selects 1
            // and 'e'.
            ArgoxPPLA_Dll.A_Set_Syssetting(_connect.LabelInfo.PaperMedia == LabelPaperMedia.BlackMark ? 2 : 1, 0, 0, 0, 0);
            ArgoxPPLA_Dll.A_Set_Sensor_Mode(_connect.LabelInfo.PaperMedia == LabelPaperMedia.BlackMark ? 'r' : 'e', 0);
            // Width and row space are multiplied by 10 before sending, so a width of 80 and a row
            // space of 2.5 become 800 and 25. Convert.ToInt32 rounds the row space product.
            ArgoxPPLA_Dll.A_Set_LabelForSmartPrint(_connect.LabelInfo.PaperWidth * 10, Convert.ToInt32(_connect.LabelInfo.RowSpace * 10));
            ArgoxPPLA_Dll.A_Set_ProcessDlg(0);
            return Task.FromResult(true);
        }

        public void InitCmd()
        {
        }
    }
}
