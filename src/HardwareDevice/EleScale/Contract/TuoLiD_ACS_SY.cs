/*
 * Drives a price-computing scale through static calls on ImportDLL.TuoLiDuoDll rather than through
 * the serial channel handed to the base class. ConnectAsync probes the scale by reading its base
 * info. On a 240 return it runs the base Init and marks the object connected.
 * GetWeightInternalAsync then reads a 32-byte status-and-weight buffer on each poll. Every non-240
 * or throwing read raises a counter under _errorLock, and once it reaches MaxErrorTimes the
 * connected flag is cleared, so later polls return ScaleResult.Error until ConnectAsync succeeds
 * again. Zero, Tare and OpenCashBox call the DLL without checking the connection and only log
 * failures.
 */
using HardwareDevice.Common.Utils;
using HardwareDevice.EleScale.DataTransfer;
using HardwareDevice.Extens;
using Printer.HardwareDevice.Device.Channel;
using Printer.HardwareDevice.Paramter.Connect;
using NLog;
using HardwareDevice.Enums;

using System.Text;

namespace HardwareDevice.EleScale.Contract
{
    public class TuoLiD_ACS_SY : AbstractScaleProcessor
    {
        /// <summary>
        /// Backs IsConnected; set by ConnectAsync and cleared by Close or by the failure counter in
        /// GetWeightInternalAsync.
        /// </summary>
        private bool _isConnected;
        public override bool IsConnected => _isConnected;
        private readonly object _errorLock = new();
        private static readonly Logger _logger = LogManager.GetLogger("hardware");
        /// <summary>
        /// Consecutive failed reads; a 240 read or a successful connect resets it to 0.
        /// </summary>
        private int _errorCount = 0;

        /// <summary>
        /// 允许连续失败的最大次数，超过则自动断开连接
        /// </summary>
        public int MaxErrorTimes { get; set; } = 15;

        public TuoLiD_ACS_SY(SerialPortChannel serialPortChannel) : base(serialPortChannel)
        {

        }

        public override void Zero()
        {
            var result = ImportDLL.TuoLiDuoDll.send_zero();
            if (result != 240)
            {
                _logger.Info("托利多(ACS-SY(VIVA))计价秤置零失败");
            }
        }

        public override async Task<bool> ConnectAsync(SerialPortConnect config)
        {
            try
            {
                // Returns early so a second call does not run the probe and Init again while
                // connected.
                if (IsConnected)
                {
                    return true;
                }
                var readBaseInfo = new StringBuilder();
                // read_baseinfo is the connection probe; config is not passed to the DLL, only
                // logged and handed to Init.
                var result = ImportDLL.TuoLiDuoDll.read_baseinfo(readBaseInfo);
                _logger.Info($"托利多(ACS-SY(VIVA))计价秤启动读取量程信息返回结果: {result}");
                if (result == 240)
                {
                    _logger.Info($"托利多(ACS-SY(VIVA))连接成功：{config.PortName}:{config.BaudRate}");
                    // Init runs before the flag is set, so if it throws the catch returns false
                    // and IsConnected stays false.
                    await Init(config);
                    _isConnected = true;

                    _errorCount = 0; // 连接成功时重置
                    return true;
                }
                else
                {
                    _logger.Info($"托利多(ACS-SY(VIVA))连接失败：{config.PortName}:{config.BaudRate}, 返回码: {result}");
                    _isConnected = false;
                    return false;
                }
            }
            catch (Exception ex)
            {
                _logger.Error($"电子秤连接异常{ex}");
                return false;
            }
        }

        public override void Close()
        {
            // Only stops the base timer and clears the flag; no DLL call is made here.
            CloseTimer();
            _isConnected = false;
            _logger.Info("托利多(ACS-SY(VIVA))关闭");
        }

        public override void OpenCashBox()
        {
            var res = ImportDLL.TuoLiDuoDll.OpenCashDrawerEx();
            // The cash drawer call reports success as 1, unlike the 240 checked by the scale
            // calls.
            if (res != 1) _logger.Warn("托利多(ACS-SY(VIVA))计价秤开钱箱失败");
        }

        public override void Tare()
        {
            var readBaseInfo = new StringBuilder();
            var result = ImportDLL.TuoLiDuoDll.clear_tare(readBaseInfo);
            if (result != 240)
            {
                _logger.Warn("托利多(ACS-SY(VIVA))去皮失败");
            }

        }

        protected override async Task<ScaleWeightData> GetWeightInternalAsync()
        {
            if (!_isConnected)
            {
                return ScaleResult.Error;
            }
            bool success = false;
            try
            {
                byte[] bytes = new byte[32];
                // Only a 240 return carries a weight; -2 and -1 map to OverLoad and Load with zero
                // weight, any other code maps to Error, and all of these count as failures below.
                var result = ImportDLL.TuoLiDuoDll.read_standard_stdcall(bytes);
                var response = new ScaleWeightData();

                if (result == -2) // 超量程
                {
                    response.Status = WeightStatusNew.OverLoad;
                    response.NetWeight = 0.000m;
                }
                else if (result == -1)// 未归零
                {
                    response.Status = WeightStatusNew.Load;
                    response.NetWeight = 0.000m;
                }
                else if (result == 240)
                {

                    bool stable = (bytes[0] & 0x01) == 1; // bit0 = 稳定位
                    // Bytes 1 to 7 hold the weight as text in the system default encoding;
                    // trailing NULs are trimmed before GetDecimal, and the value is passed to
                    // NumberUtil.RoundFixed with 3 places.
                    string weightStr = Encoding.Default.GetString(bytes, 1, 7).TrimEnd('\0');
                    decimal weight = weightStr.GetDecimal();
                    weight = NumberUtil.RoundFixed(weight, 3);
                    response.NetWeight = weight;
                    response.Status = stable ? WeightStatusNew.Stable : WeightStatusNew.Weighting;
                    success = true;
                }
                else //通信异常
                {
                    response.Status = WeightStatusNew.Error;
                    response.NetWeight = 0.000m;
                }

                lock (_errorLock)
                {
                    if (success)
                    {
                        _errorCount = 0;
                    }
                    else
                    {
                        _errorCount++;
                        // With the default of 15, the 15th straight failure clears _isConnected
                        // and resets the count to 0; Close is not called here.
                        if (_errorCount >= MaxErrorTimes)
                        {
                            _isConnected = false;
                            _logger.Info($"托利多(ACS-SY(VIVA))连续 {_errorCount} 次取重失败，已自动断开连接");
                            _errorCount = 0;
                        }
                    }
                }

                return response;

            }
            catch (Exception ex)
            {
                _logger.Error(ex, "取重异常");

                // 异常也算失败
                lock (_errorLock)
                {
                    _errorCount++;
                    if (_errorCount >= MaxErrorTimes)
                    {
                        _isConnected = false;
                        _logger.Info($"托利多(ACS-SY(VIVA))因异常连续 {_errorCount} 次失败，已自动断开连接");
                        _errorCount = 0;
                    }
                }

                // The exception path returns ScaleResult.Error rather than the partly built
                // response.
                return ScaleResult.Error;

            }
        }

        public override ScaleWeightData ResolveWeightData(byte[] weightDataBytes)
        {
            throw new NotImplementedException();
        }

        protected override Task SendGetWeightCmd()
        {
            throw new NotImplementedException();
        }
    }
}
