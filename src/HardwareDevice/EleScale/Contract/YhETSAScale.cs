/*
 * Reads an ETSA-type scale through static YHETSADll calls, where the DLL owns the serial port and
 * returns flag and weight packed into one value. ConnectAsync clears state under _errorCountLock,
 * opens the port by name, waits one second, runs the base Init and only then sets the connected
 * flag. Each poll splits the packed value into a flag byte and a gram count, maps the flag through
 * ConvertToWeightStatus and converts grams to kilograms. Exceptions raise _ps1xQueryTimes, and
 * reaching Ps1xMaxErrorTimes calls Close, which exits the DLL and clears both the flag and the
 * counter.
 */
using HardwareDevice.ImportDll;
using HardwareDevice.EleScale.DataTransfer;
using Printer.HardwareDevice.Device.Channel;
using Printer.HardwareDevice.Paramter.Connect;
using NLog;

namespace HardwareDevice.EleScale.Contract
{
    /// <summary>
    /// 易衡(ETSA)电子秤处理器 (基于 robin.dll / robin64.dll)
    /// </summary>
    public class YhETSAScale : AbstractScaleProcessor
    {
        private static readonly Logger _logger = NLog.LogManager.GetCurrentClassLogger();

        /// <summary>
        /// Bit masks tested against the flag byte; ConvertToWeightStatus checks them in a fixed
        /// priority, not in bit order.
        /// </summary>
        public const uint OV_OR_NO_ZERO = 0x01;   // 超载或未归零
        public const uint IS_STABLE = 0x02;       // 稳定
        public const uint IS_LOWER_WEI = 0x04;    // 低于最小秤量
        public const uint IS_ZERO = 0x08;         // 零点标志 (如果为0表示不在零点)
        public const uint IS_TARE_MODE = 0x10;    // 去皮模式
        public const uint IS_NEGATIVE = 0x20;     // 负数

        private bool _isConnected;
        /// <summary>
        /// Consecutive failed polls; it is read and written together with _isConnected under
        /// _errorCountLock.
        /// </summary>
        private int _ps1xQueryTimes;
        public override bool IsConnected => _isConnected;

        public int Ps1xMaxErrorTimes { get; set; } = 15;

        // 锁定在 _errorCountLock 对象上
        private readonly object _errorCountLock = new();

        public YhETSAScale(SerialPortChannel serialPortChannel) : base(serialPortChannel)
        {
        }

        public override void Zero()
        {
            if (!_isConnected)
            {
                _logger.Warn("易衡秤未连接，跳过清零操作");
                return;
            }

            var result = YHETSADll.etsa_zero();

            // Any non-negative return is taken as success and only logged at Debug level; the
            // caller is not told of a failure. Tare below follows the same rule.
            bool success = result >= 0;
            _logger.Debug($"调用易衡清零接口返回：{success}");
        }

        public override void Close()
        {
            CloseTimer();
            CloseConnection();
        }

        private void CloseConnection()
        {
            try
            {
                // The finally block clears the flag and the counter even when etsa_exit throws, so
                // IsConnected is false after any Close.
                YHETSADll.etsa_exit();
                _logger.Info("易衡电子秤连接已关闭");
            }
            catch (Exception ex)
            {
                _logger.Error(ex, "关闭易衡电子秤时发生异常");
            }
            finally
            {
                lock (_errorCountLock)
                {
                    _isConnected = false;
                    _ps1xQueryTimes = 0;
                }
            }
        }

        public override void OpenCashBox()
        {

        }

        public override void Tare()
        {
            if (!_isConnected)
            {
                _logger.Warn("易衡秤未连接，跳过去皮操作");
                return;
            }

            int result = YHETSADll.etsa_tare();

            bool success = result >= 0;
            _logger.Debug($"调用易衡去皮接口返回：{success}");
        }

        public override async Task<bool> ConnectAsync(SerialPortConnect config)
        {

            if (IsConnected)
            {
                return true;
            }

            // 主动操作前置状态
            lock (_errorCountLock)
            {
                // The flag is cleared before opening, so a poll that runs during the connect
                // returns ScaleResult.Error.
                _isConnected = false;
                _ps1xQueryTimes = 0;
            }

            try
            {
                // The port name is passed as given and a negative return is failure;
                // config.BaudRate is not passed to the DLL.
                if (YHETSADll.etsa_init_normal(config.PortName) >= 0)
                {
                    await Task.Delay(1000); // 等待 1 秒（非阻塞）
                    _logger.Info($"易衡电子秤连接成功：{config.PortName}");
                    // Init and the connected flag both come after the delay, so polls keep
                    // returning ScaleResult.Error until it ends.
                    await Init(config);

                    lock (_errorCountLock)
                    {
                        _isConnected = true;
                    }
                    return true;
                }
                else
                {
                    _logger.Warn($"易衡电子秤连接失败：{config.PortName}");
                    return false;
                }
            }
            catch (Exception ex)
            {
                _logger.Error(ex, $"易衡电子秤连接异常：{config.PortName}");
                return false;
            }
        }

        /// <summary>
        /// 将原始的 flag 转换为统一的 WeightStatusNew 状态
        /// 注意：底层 DLL 的 flag 高 8 位即为以下常量
        /// </summary>
        public Enums.WeightStatusNew ConvertToWeightStatus(uint flags)
        {
            // 1. 异常状态检查 (优先级最高)
            if ((flags & OV_OR_NO_ZERO) != 0)  // 1: 超载或未归零
            {
                return Enums.WeightStatusNew.Error;
            }

            // Checks run top to bottom, so bit 0 hides every other bit: 0x21, overload plus
            // negative, gives Error, not NegativeWeight.
            if ((flags & IS_NEGATIVE) != 0)    // 32: 负数
            {
                return Enums.WeightStatusNew.NegativeWeight;
            }

            if ((flags & IS_LOWER_WEI) != 0)   // 4: 低于最小秤量
            {
                return Enums.WeightStatusNew.Error;
            }

            // 2. 去皮模式状态检查
            if ((flags & IS_TARE_MODE) != 0)   // 16: 去皮模式
            {
                // Tare mode outranks the zero bit: 0x1A, tare plus zero plus stable, gives
                // PeelSkin, while 0x0A, zero plus stable, gives UnWeight.
                if ((flags & IS_STABLE) == 0)
                {
                    return Enums.WeightStatusNew.Weighting; // 正在去皮，还没稳定
                }
                else
                {
                    return Enums.WeightStatusNew.PeelSkin; // 皮重且已稳定
                }
            }

            // 3. 零点状态检查
            if ((flags & IS_ZERO) != 0)        // 8: 处于零点，无重量
            {
                return Enums.WeightStatusNew.UnWeight;
            }

            // 4. 一般状态映射
            if ((flags & IS_STABLE) == 0)      // 2: 稳定
            {
                // Only flags with none of bits 0x01, 0x04, 0x08, 0x10 or 0x20 get here; 0x02 gives
                // Stable and 0x00 gives Weighting.
                return Enums.WeightStatusNew.Weighting; // 正在称重（不稳定）
            }

            return Enums.WeightStatusNew.Stable;        // 重量稳定
        }

        /// <summary>
        /// 本方式未使用，因为是由底部 DLL 内部的获取。
        /// </summary>
        /// <param name="weightDataBytes"></param>
        /// <returns></returns>
        /// <exception cref="NotImplementedException"></exception>
        public override ScaleWeightData ResolveWeightData(byte[] weightDataBytes)
            => throw new NotImplementedException("易衡秤通过 DLL 获取数据，不使用字节解析");

        protected override Task SendGetWeightCmd()
            => throw new NotImplementedException("易衡秤由 DLL 内部管理通信，无需主动发命令");

        protected override async Task<ScaleWeightData> GetWeightInternalAsync()
        {
            if (!_isConnected)
            {
                return ScaleResult.Error;
            }

            try
            {
                // 高 8 位为 Flag，低 24 位为重量（克），除以 1000 得千克
                var rawData = YHETSADll.etsa_get_flag_and_weight();

                // Example: 0x02001F40 splits into flag 0x02 (Stable) and 0x1F40 = 8000 grams, so
                // NetWeight is 8.000 kg; the 24-bit field caps the weight at 16777.215 kg.
                var flagByte = (rawData >> 24) & 0xFF;
                // The weight is never negated, so when IS_NEGATIVE is set the sign shows only in
                // Status.
                var weightInGram = (decimal)(rawData & 0xFFFFFF) / 1000;

                var parsedData = new ScaleWeightData
                {
                    NetWeight = weightInGram,
                    Status = ConvertToWeightStatus(flagByte)
                };

                bool success = true;  // 根据 DLL 判断，只要获取到数据就是成功了

                // A call that returns without throwing counts as a success and resets the counter;
                // failures are counted in the catch block.
                lock (_errorCountLock)
                {
                    if (success)
                    {
                        _ps1xQueryTimes = 0;
                    }
                    else
                    {
                        _ps1xQueryTimes++;
                        if (_ps1xQueryTimes >= Ps1xMaxErrorTimes)
                        {
                            _logger.Warn($"易衡电子秤连续 {Ps1xMaxErrorTimes} 次通信失败，自动断开");
                            Close();
                        }
                        else
                        {
                            _logger.Info($"易衡电子秤通信异常，累计失败: {_ps1xQueryTimes}/{Ps1xMaxErrorTimes}");
                        }
                    }
                }

                _logger.Debug($"易衡秤数据：Status={parsedData.Status}, Weight={parsedData.NetWeight}kg");
                return parsedData;
            }
            catch (Exception ex)
            {
                _logger.Error(ex, "易衡秤获取重量时发生异常");

                lock (_errorCountLock)
                {
                    _ps1xQueryTimes++;
                    if (_ps1xQueryTimes >= Ps1xMaxErrorTimes)
                    {
                        _logger.Warn($"易衡电子秤因异常连续失败 {Ps1xMaxErrorTimes} 次，自动断开");
                        // Close runs while this lock is held, and CloseConnection takes the same
                        // lock again, which proceeds because Monitor locks are re-entrant; it also
                        // resets the counter to 0.
                        Close();
                    }
                }

                return ScaleResult.Error;
            }
        }
    }
}
