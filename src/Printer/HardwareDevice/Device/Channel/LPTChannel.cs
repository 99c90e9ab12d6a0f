/*
 * Writes raw bytes to a parallel port through an API object opened by device name. A private flag
 * tracks whether the port is open: OpenAsync sets it only when Open returns true, and CloseConnect
 * clears it. ConnectAsync returns at once when the port is already open, otherwise it retries
 * OpenAsync up to RetryCount times. On a failed write, the two-argument SendAsync logs the last
 * Win32 error, restarts the spooler, closes and reconnects, then writes once more.
 */
using Printer.HardwareDevice.Helper;
using Printer.HardwareDevice.Interface;
using Printer.HardwareDevice.Model;
using Printer.HardwareDevice.Paramter.Connect;
using Printer.HardwareDevice.WindosAPI;
using System.Runtime.InteropServices;

namespace Printer.HardwareDevice.Device.Channel
{
    public class LPTChannel : ChannelBase, ICommunicationChannel, IDisposable
    {
        private readonly LptConnect _connect;
        private bool _isConnected = false;
        public global::HardwareDevice.WindosAPI.LPTAPI _api = new global::HardwareDevice.WindosAPI.LPTAPI();
        public LPTChannel(LptConnect lpt) : base(lpt)
        {

            _connect = lpt;
        }
        public bool IsConnected { get => _isConnected; }

        public void CloseConnect()
        {
            // The flag is cleared before Close, so the channel reports disconnected even when
            // Close returns false. That result is only logged.
            _isConnected = false;
          bool result=  _api.Close();
            _logger.Warn($"[LPT]调用关闭，结果={result}");

        }

        public async Task<bool> ConnectAsync()
        {
            // An open port skips the retry loop, so repeated ConnectAsync calls do not reopen it.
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
                _logger.Warn($"[LPT]连接失败，正在重试... ({i + 1}/{_connect.RetryCount})");
                await Task.Delay(_connect.RetryDelay);
            }
            return false;
        }


        private async Task<bool> OpenAsync()
        {
            try
            {
                // The value Open returns is logged. The port counts as open only when Open
                // returns true and does not throw.
                var result = _api.Open(_connect.DeviceName);
                _logger.Info("[LPT]打开并口 "+result+_connect.DeviceName);
                if (!result)
                {
                    // Open itself runs synchronously on the caller's thread. Task.FromResult only
                    // wraps the outcome.
                    return await Task.FromResult(false);
                }
                _isConnected = true;
                return await Task.FromResult(true);
            }
            catch (Exception ex)
            {
                // An exception from Open is logged at Info level and counts as one failed attempt,
                // so ConnectAsync keeps retrying.
                _logger.Info(ex, "[LPT]打开失败");
                return await Task.FromResult(false);
            }
        }

        public void Dispose()
        {
            // Close runs only while the flag says the port is open, so a second Dispose, or
            // disposing a channel that was never opened, does not call it.
            if (_isConnected)
            {
                CloseConnect();
            }
        }


        public async Task<bool> SendAsync(byte[] data)
        {
            // Goes straight to SendDataAsync with the full length, so this overload has neither
            // the argument checks nor the recover-and-retry step of the overload below.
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
            bool result = await SendDataAsync(data, len);
            if (!result)
            {
                // The code is read right after the failed write, before RecoverPrintService and
                // CloseConnect make further calls.
                var code = Marshal.GetLastWin32Error();
                RecoverPrintService();
                _logger.Error("[LPT]打印失败："+code);
                CloseConnect();

                // ConnectAsync reopens the port because CloseConnect cleared the flag. Its result
                // is not checked, and the retried write's result is what gets returned.
                await ConnectAsync();
                result = await SendDataAsync(data, len);
            }
            return result;
        }

        protected override async Task<bool> SendDataAsync(byte[] data, int len)
        {
            await _semaphore.WaitAsync();
            try
            {
                uint actualWriteLen = 0;
                // The full len is passed as the byte count. actualWriteLen is filled in but never
                // compared, so only the returned flag decides success.
                bool result = _api.Writer(data, (uint)len, ref actualWriteLen);
                _logger.Info("[LPT]发送数据" + result +data.ToString());

                return result;
            }
            catch (Exception ex)
            {
                _logger.Error(ex, "[LPT]发送数据出错");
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
