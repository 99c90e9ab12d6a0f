/*
 * Serial-port scale driver base. ConnectAsync opens the channel, then Init starts a timer. On each
 * tick the timer sends a weight request, waits one interval, reads the buffered bytes and parses
 * the last complete PBX frame, raising OnWeightReceived for each non-error reading. The configured
 * weight frequency sets both the timer period and the post-send wait, so one poll takes at least
 * one period. An interlocked flag stops ticks from overlapping. Subclasses may override the
 * command, the parser, and the tare, zero and cash-drawer calls, which here only log a warning.
 */
using HardwareDevice.Common.Utils;
using HardwareDevice.EleScale.DataTransfer;
using HardwareDevice.Enums;
using HardwareDevice.Extens;
using HardwareDevice.Interface;
using NLog;
using Printer.HardwareDevice.Device.Channel;
using Printer.HardwareDevice.Paramter.Connect;
using System;
using System.Linq;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace HardwareDevice.EleScale
{
    /// <summary>
    /// 电子秤处理器基类：串口连接，定时发送取重命令并解析（默认顶尖PBX协议）
    /// </summary>
    public abstract class AbstractScaleProcessor : IScale
    {
        private static readonly Logger s_logger = LogManager.GetLogger("hardware");

        /// <summary>
        /// 默认取重命令
        /// </summary>
        private static readonly byte[] DefaultGetWeightCommand = { 0x11 };

        /// <summary>
        /// PBX数据项：01 02 状态 重量(7) 单位(2) X 03 04
        /// </summary>
        private const int PbxItemLength = 15;
        private static readonly byte[] PbxBeginSign = { 0x01, 0x02 };
        private static readonly byte[] PbxEndSign = { 0x03, 0x04 };

        /// <summary>
        /// 未配置称重频率时的取重间隔（毫秒）
        /// </summary>
        private const int DefaultInterval = 100;

        protected readonly SerialPortChannel _channel;

        private System.Threading.Timer _timer;
        /// <summary>
        /// Milliseconds used both as the timer period and as the wait between sending the command
        /// and reading the reply.
        /// </summary>
        private int _interval = DefaultInterval;
        /// <summary>
        /// Holds 1 while a timed read is running and 0 otherwise; OnTimer swaps it atomically.
        /// </summary>
        private int _reading;

        protected AbstractScaleProcessor(SerialPortChannel serialPortChannel)
        {
            _channel = serialPortChannel;
        }

        public virtual bool IsConnected => _channel != null && _channel.IsConnected;

        public event EventHandler<ScaleWeightData> OnWeightReceived;

        public virtual async Task<bool> ConnectAsync(SerialPortConnect config)
        {
            // An open channel returns true without running Init again, so a changed weight
            // frequency takes effect only after Close and a new connect.
            if (IsConnected)
            {
                return true;
            }
            if (!await _channel.ConnectAsync())
            {
                return false;
            }
            await Init(config);
            return true;
        }

        /// <summary>
        /// 启动定时取重
        /// </summary>
        protected virtual Task Init(SerialPortConnect config)
        {
            _interval = config.WeightFrequency > 0 ? config.WeightFrequency : DefaultInterval;
            // Disposes any earlier timer so that reconnecting never leaves two timers polling the
            // same port.
            CloseTimer();
            _timer = new System.Threading.Timer(OnTimer, null, _interval, _interval);
            return Task.CompletedTask;
        }

        /// <summary>
        /// Runs on a thread-pool thread. Because the method is async void, exceptions must be
        /// caught here, which the catch block does.
        /// </summary>
        private async void OnTimer(object state)
        {
            // 上一次取重未结束时跳过本次
            if (Interlocked.Exchange(ref _reading, 1) == 1)
            {
                return;
            }
            try
            {
                var data = await GetWeightInternalAsync();
                // Error results, including the one returned while disconnected, are dropped
                // without notifying listeners.
                if (data != null && data.Status != WeightStatusNew.Error)
                {
                    RaiseWeightEvent(data);
                }
            }
            catch (Exception ex)
            {
                s_logger.Error(ex, "定时取重异常");
            }
            finally
            {
                // Cleared in finally so that one failed read does not block every later tick.
                Interlocked.Exchange(ref _reading, 0);
            }
        }

        protected void StopTimer()
        {
            _timer?.Change(Timeout.Infinite, Timeout.Infinite);
        }

        protected void ResetTimer()
        {
            _timer?.Change(_interval, _interval);
        }

        protected void CloseTimer()
        {
            _timer?.Dispose();
            _timer = null;
        }

        public virtual void Close()
        {
            CloseTimer();
            _channel?.CloseConnect();
        }

        public Task<ScaleWeightData> GetWeightAsync()
        {
            return GetWeightInternalAsync();
        }

        /// <summary>
        /// 发送取重命令，等待一个取重间隔后读取缓存数据并解析
        /// </summary>
        protected virtual async Task<ScaleWeightData> GetWeightInternalAsync()
        {
            if (!IsConnected)
            {
                return ScaleResult.Error;
            }
            await SendGetWeightCmd();
            // Gives the scale one interval to answer before the buffer is read. A manual
            // GetWeightAsync call therefore takes at least 100 ms by default.
            await Task.Delay(_interval);
            return ResolveWeightData(_channel.ReadAll());
        }

        protected void RaiseWeightEvent(ScaleWeightData data)
        {
            OnWeightReceived?.Invoke(this, data);
        }

        protected async void ExecuteCmdIfConnected(byte[] cmd)
        {
            try
            {
                if (IsConnected) await _channel.SendAsync(cmd);
            }
            catch (Exception ex)
            {
                s_logger.Error(ex, "发送命令异常");
            }
        }

        protected virtual Task SendGetWeightCmd()
        {
            return _channel.SendAsync(DefaultGetWeightCommand);
        }

        /// <summary>
        /// 解析最后一个完整的PBX数据项
        /// </summary>
        public virtual ScaleWeightData ResolveWeightData(byte[] bytes)
        {
            if (bytes == null || bytes.Length < PbxItemLength)
            {
                return ScaleResult.Error;
            }
            // The frame start is counted back from the last end sign. An end sign at index 28
            // gives 28 - 15 + 2 = 15, so the frame spans bytes 15 to 29. A negative start, or one
            // not beginning with 01 02, is rejected.
            var start = bytes.FindSequenceReversed(PbxEndSign) - PbxItemLength + PbxEndSign.Length;
            if (start < 0 || !bytes.Skip(start).Take(PbxBeginSign.Length).SequenceEqual(PbxBeginSign))
            {
                return ScaleResult.Error;
            }
            var status = (char)bytes[start + 2];
            // Spaces are removed and a comma becomes a decimal point. Example: "  1,250" parses as
            // 1.250, which is then converted using the two unit characters at offsets 10 and 11.
            var weight = Encoding.ASCII.GetString(bytes, start + 3, 7).Replace(" ", string.Empty).Replace(",", ".").GetDecimal();
            var kg = WeightUtils.ConvertToKilograms(weight, Encoding.ASCII.GetString(bytes, start + 10, 2));
            // Zero and negative weights are classified before the status byte is checked, so they
            // are returned even when the status letter is unknown.
            if (kg == 0) return new ScaleWeightData(WeightStatusNew.UnWeight, kg);
            if (kg < 0) return new ScaleWeightData(WeightStatusNew.NegativeWeight, kg);
            switch (status)
            {
                case 'S': return new ScaleWeightData(WeightStatusNew.Stable, kg);
                case 'U': return new ScaleWeightData(WeightStatusNew.Weighting, kg);
                case 'F': return new ScaleWeightData(WeightStatusNew.OverLoad, kg);
                default: return ScaleResult.Error;
            }
        }

        public virtual void Tare()
        {
            s_logger.Warn($"{GetType().Name}不支持去皮");
        }

        public virtual void Zero()
        {
            s_logger.Warn($"{GetType().Name}不支持清零");
        }

        public virtual void OpenCashBox()
        {
            s_logger.Warn($"{GetType().Name}不支持开钱箱");
        }
    }
}
