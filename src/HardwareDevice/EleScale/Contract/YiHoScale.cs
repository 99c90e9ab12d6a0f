/*
 * Talks to a scale through static YiHoDll calls. ConnectAsync turns a COMn port name into a number
 * and opens the scale with it and the configured baud rate. It then runs the base Init and sets
 * the connected flag under _errorLock. Each poll reads weight and tare as ANSI strings from the
 * DLL, plus a separate stability flag, and returns ScaleResult.Error when the weight string is
 * blank or not a decimal. Failed polls raise _errorCount, and at MaxErrorTimes the object closes
 * itself, so polls stop until ConnectAsync is called again.
 */
using HardwareDevice.ImportDll;
using NLog;
using System.Runtime.InteropServices;
using HardwareDevice.Enums;
using HardwareDevice.EleScale.DataTransfer;
using Printer.HardwareDevice.Device.Channel;
using Printer.HardwareDevice.Paramter.Connect;
namespace HardwareDevice.EleScale.Contract
{
    /// <summary>
    /// 壹鸿电子秤处理器
    /// </summary>
    public class YiHoScale : AbstractScaleProcessor
    {
        private bool _isConnected;
        private static readonly Logger s_logger = LogManager.GetLogger("hardware");

        /// <summary>
        /// 成功代码
        /// </summary>
        private const int CodeOk = 1;
        private readonly object _errorLock = new();
        private int _errorCount = 0;

        public override bool IsConnected => _isConnected;

        /// <summary>
        /// 允许连续失败的最大次数，超过则自动断开连接
        /// </summary>
        public int MaxErrorTimes { get; set; } = 15;

        public YiHoScale(SerialPortChannel serialPortChannel) : base(serialPortChannel)
        {
        }

        public override async Task<bool> ConnectAsync(SerialPortConnect config)
        {
            try
            {
                if (IsConnected)
                {
                    return true;
                }
                s_logger.Debug("尝试连接" + config.PortName);

                // Ports outside COM1 to COM20 fail here without any DLL call.
                if (!TryParseComNumber(config.PortName, out int com))
                {
                    return false;
                }

                int result = ImportDll.YiHoDll.OpenScale(com, config.BaudRate);
                if (result != CodeOk)
                {
                    s_logger.Warn($"壹鸿调用OpenScale失败，返回：{result}");
                    return false;
                }
                s_logger.Debug($"壹鸿连接成功：{config.PortName}:{config.BaudRate}，调用OpenScale返回{CodeOk}");
                // If Init throws, the catch returns false and IsConnected stays false.
                await Init(config);

                lock (_errorLock)
                {
                    _isConnected = true;
                    _errorCount = 0; // 连接成功时重置
                }
                return true;
            }
            catch (Exception ex)
            {
                s_logger.Error($"电子秤连接异常{ex}");
                return false;
            }
        }

        public override void Close()
        {
            try
            {
                CloseTimer();
                int result = ImportDll.YiHoDll.CloseScale();
                s_logger.Debug($"调用接口CloseScale返回：{result}");
            }
            catch (Exception ex)
            {
                s_logger.Error(ex, "壹鸿电子秤关闭通信时发生异常");
            }
            finally
            {
                // The finally block clears the flag and the count even when CloseTimer or
                // CloseScale throws.
                lock (_errorLock)
                {
                    _isConnected = false;
                    _errorCount = 0;
                }
            }
        }

        protected override async Task<ScaleWeightData> GetWeightInternalAsync()
        {
            if (!_isConnected)
            {
                return ScaleResult.Error;
            }

            // Both strings are read before either is checked; Marshal.PtrToStringAnsi returns null
            // for a zero pointer, which the blank check below treats as a failure.
            var intPtrWeight = ImportDll.YiHoDll.GetStringWeight();
            var intPtrTareValue = ImportDll.YiHoDll.GetTareValue();
            var sw = Marshal.PtrToStringAnsi(intPtrWeight);
            var taw = Marshal.PtrToStringAnsi(intPtrTareValue);

            ScaleWeightData response;
            bool success = false;

            // Only the weight string decides success: blank or unparseable text gives
            // ScaleResult.Error, and decimal.TryParse reads it with the current culture's
            // separators.
            if (string.IsNullOrWhiteSpace(sw))
            {
                s_logger.Info("主重量字符串为空或仅包含空白字符");
                success = false;
                response = ScaleResult.Error;
            }
            else if (!decimal.TryParse(sw, out decimal weight))
            {
                s_logger.Warn($"主重量解析失败，原始值: '{sw}'");
                success = false;
                response = ScaleResult.Error;
            }
            else
            {
                success = true;
                // 去皮重量解析宽容处理
                decimal tWeight = decimal.TryParse(taw, out decimal tare) ? tare : 0m;

                // Weight and tare are taken as the DLL gives them; stability comes from a separate
                // IsStable call, where only 1 means Stable.
                response = new ScaleWeightData
                {
                    NetWeight = weight,
                    TWeight = tWeight,
                    Status = ImportDll.YiHoDll.IsStable() == 1 ? WeightStatusNew.Stable : WeightStatusNew.Weighting
                };
            }

            // A good read clears the count. After MaxErrorTimes straight failures the scale is
            // closed and the count restarts at 0.
            bool closeNeeded = false;
            lock (_errorLock)
            {
                if (success)
                {
                    _errorCount = 0;
                }
                else
                {
                    _errorCount++;
                    if (_errorCount >= MaxErrorTimes)
                    {
                        _isConnected = false;
                        s_logger.Info($"壹鸿秤连续 {_errorCount} 次获取重量失败，已自动断开连接");
                        _errorCount = 0;
                        closeNeeded = true;
                    }
                }
            }

            // Close runs after the lock is released; it calls CloseScale, stops the timer and
            // again resets the flag and count under _errorLock.
            if (closeNeeded)
            {
                Close();
            }

            return response;
        }

        public override void Zero()
        {
            // Zero and Tare do not check the connection; the DLL result is only logged.
            int result = ImportDll.YiHoDll.Zero();
            s_logger.Debug($"调用接口Zero返回：{result}");
        }

        public override void Tare()
        {
            int result = ImportDll.YiHoDll.Tare();
            s_logger.Debug($"调用接口Tare返回：{result}");
        }
        /// <summary>
        /// 本方式未使用，因为是由底部 DLL 内部的获取。
        /// </summary>
        /// <param name="weightDataBytes"></param>
        /// <returns></returns>
        /// <exception cref="NotImplementedException"></exception>
        public override ScaleWeightData ResolveWeightData(byte[] weightDataBytes) => throw new NotImplementedException("壹鸿使用 DLL 接口，不走字节解析流程");
        protected override Task SendGetWeightCmd() => Task.FromResult(0); //由于是sdk，没有获取命令

        public static bool TryParseComNumber(string portName, out int comNumber)
        {
            // comNumber is left at 6 whenever false is returned.
            comNumber = 6;

            // 验证输入不为空
            if (string.IsNullOrEmpty(portName))
                return false;

            // 验证以"COM"开头
            if (!portName.StartsWith("COM", StringComparison.OrdinalIgnoreCase))
                return false;

            // 尝试提取数字
            if (int.TryParse(portName[3..], out int result))
            {
                // 验证范围在1-20之间
                if (result >= 1 && result <= 20)
                {
                    // Example: "com12" passes the case-insensitive prefix check and yields 12;
                    // "COM21" and a bare "COM", whose rest is empty, return false.
                    comNumber = result;
                    return true;
                }

            }

            return false;
        }
    }
}
