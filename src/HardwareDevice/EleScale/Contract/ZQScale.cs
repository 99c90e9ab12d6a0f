/*
 * Drives a scale through native ZQEScaleDll calls instead of byte parsing. ConnectAsync opens the
 * port with EB_Connect, GetWeightInternalAsync reads weight and tare text with EB_GetWeight2, Zero
 * and Tare call the matching SDK functions, and Close disconnects. _isConnected and _errorCount
 * are shared state changed under _errorLock. A run of failed reads reaching MaxErrorTimes clears
 * the connection and calls Close. SDK codes other than 1 are logged by CheckSdkResult and never
 * thrown.
 */
using HardwareDevice.EleScale.DataTransfer;
using HardwareDevice.Enums;
using HardwareDevice.ImportDll;
using NLog;
using System;
using System.Text;
using System.Threading.Tasks;

namespace HardwareDevice.EleScale.Contract
{
    public class ZQScale : AbstractScaleProcessor
    {
        private static readonly Logger s_logger = LogManager.GetLogger("hardware");
        private bool _isConnected;
        /// <summary>
        /// SDK return codes: 1 is success, and −1, −2 and −3 are the error codes that
        /// CheckSdkResult logs by name.
        /// </summary>
        private const int CodeOk = 1;
        private const int CodePortError = -1;
        private const int CodeReadDataError = -2;
        private const int CodeDataWrong = -3;
        /// <summary>
        /// Mask tested against the EB_GetWeight2 return value to decide whether the reading is
        /// stable.
        /// </summary>
        private const uint StableBit = 0x08;
        private int _errorCount = 0;
        public override bool IsConnected => _isConnected;
        private readonly object _errorLock = new object();

        public int MaxErrorTimes { get; set; } = 15;

        public ZQScale(Printer.HardwareDevice.Device.Channel.SerialPortChannel serialPortChannel) : base(serialPortChannel)
        {
        }

        public override async Task<bool> ConnectAsync(Printer.HardwareDevice.Paramter.Connect.SerialPortConnect config)
        {
            try
            {
                // An already connected scale returns true without calling EB_Connect again.
                if (IsConnected)
                {
                    return true;
                }
                s_logger.Debug("尝试连接" + config.PortName);
                int sdkResult = ZQEScaleDll.EB_Connect(config.PortName, config.BaudRate);
                CheckSdkResult(sdkResult, "EB_Connect");
                // Any code other than 1 fails the connect after CheckSdkResult has logged it.
                if (sdkResult != CodeOk)
                {
                    return false;
                }
                if (s_logger.IsDebugEnabled)
                {
                    s_logger.Debug($"中崎连接成功：{config.PortName}:{config.BaudRate}，调用{nameof(ZQEScaleDll.EB_Connect)}返回{CodeOk}");
                }
                // Init runs before the flag is set; if it throws, the catch returns false and the
                // scale stays marked disconnected.
                await Init(config);
                // A new connection starts with a zero error count.
                lock (_errorLock) { _isConnected = true; _errorCount = 0; }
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
                int sdkResult = ZQEScaleDll.EB_Disconnect();
                if (s_logger.IsDebugEnabled)
                {
                    s_logger.Debug($"调用接口{nameof(ZQEScaleDll.EB_Disconnect)}返回：{sdkResult}");
                }
                CheckSdkResult(sdkResult, nameof(ZQEScaleDll.EB_Disconnect));
            }
            catch (Exception e)
            {
                s_logger.Error(e, "中崎电子秤关闭通信时发生异常");
            }
            finally
            {
                // Runs even when EB_Disconnect fails or throws, so the scale is always marked
                // disconnected afterwards.
                lock (_errorLock) { _isConnected = false; _errorCount = 0; }
            }
        }

        protected async override Task<ScaleWeightData> GetWeightInternalAsync()
        {
            if (!_isConnected)
            {
                return ScaleResult.Error;
            }
            var bufWeight = new byte[10];
            var bufTareWeight = new byte[10];
            int result = ZQEScaleDll.EB_GetWeight2(bufWeight, bufTareWeight);
            // Only −1 and −2 count as read failures here. −3 and any other code continue to
            // parsing, and StableBit is then tested on that same code: for example, 9 & 0x08 gives
            // Stable, while 1 gives Weighting.
            bool isReadOk = result != CodePortError && result != CodeReadDataError;
            ScaleWeightData record;
            if (isReadOk)
            {
                // The DLL fills fixed 10-byte buffers, so trailing NUL bytes are trimmed before
                // the text is used.
                string weightText = Encoding.UTF8.GetString(bufWeight).TrimEnd('\0');
                string tareText = Encoding.UTF8.GetString(bufTareWeight).TrimEnd('\0');
                if (string.IsNullOrWhiteSpace(weightText))
                {
                    s_logger?.Info("主重量字符串为空或仅包含空白字符");
                    isReadOk = false;
                    record = ScaleResult.Error;
                }
                else
                {
                    // Lower-casing first lets "kg" be removed whatever its case, so " 1.250KG"
                    // becomes "1.250". TryParse uses the current culture.
                    string weightDigits = weightText.Trim().ToLowerInvariant().Replace("kg", "");
                    string tareDigits = tareText.Trim().ToLowerInvariant().Replace("kg", "");
                    decimal netWeight;
                    bool isWeightInvalid = !decimal.TryParse(weightDigits, out netWeight);
                    if (isWeightInvalid)
                    {
                        s_logger?.Warn("主重量解析失败，原始值: '" + weightText + "'");
                        isReadOk = false;
                        record = ScaleResult.Error;
                    }
                    else
                    {
                        // A tare that cannot be parsed becomes zero without failing the read.
                        decimal tareWeight = ((!decimal.TryParse(tareDigits, out decimal parsedTare)) ? decimal.Zero : parsedTare);
                        record = new ScaleWeightData
                        {
                            NetWeight = netWeight,
                            TWeight = tareWeight,
                            Status = (((result & StableBit) == StableBit) ? WeightStatusNew.Stable : WeightStatusNew.Weighting)
                        };
                    }
                }
            }
            else
            {
                record = ScaleResult.Error;
            }
            // Updating the counter under the lock keeps it consistent with ConnectAsync and Close,
            // which reset it under the same lock.
            lock (_errorLock)
            {
                if (isReadOk)
                {
                    _errorCount = 0;
                    // 成功不主动断开
                }
                else
                {
                    // After MaxErrorTimes consecutive failures (15 by default), later calls return
                    // Error at once without calling the DLL, until ConnectAsync succeeds.
                    // Close stops the timer and calls EB_Disconnect, so the port is free again.
                    _errorCount++;
                    if (_errorCount >= MaxErrorTimes)
                    {
                        _isConnected = false;
                        s_logger?.Info($"中崎秤连续 {_errorCount} 次获取重量失败，已自动断开连接");
                        _errorCount = 0;
                        // Close takes _errorLock again on the same thread; C# locks are
                        // re-entrant, so this does not block.
                        Close();
                    }
                }
            }
            return record;
        }

        public override void Zero()
        {
            // Zero and Tare do not check IsConnected; the SDK result is only logged.
            int sdkResult = ZQEScaleDll.EB_SetZero();
            if (s_logger.IsDebugEnabled)
            {
                s_logger.Debug($"调用接口{nameof(ZQEScaleDll.EB_SetZero)}返回：{sdkResult}");
            }
            CheckSdkResult(sdkResult, nameof(ZQEScaleDll.EB_SetZero));
        }

        public override void Tare()
        {
            var result = ZQEScaleDll.EB_SetNetWeight();
            if (s_logger.IsDebugEnabled)
            {
                s_logger.Debug($"调用接口{nameof(ZQEScaleDll.EB_SetNetWeight)}返回：{result}");
            }
            CheckSdkResult(result, nameof(ZQEScaleDll.EB_SetNetWeight));
        }

        #region core
        /// <summary>
        /// 检测SDK调用结果
        /// </summary>
        /// <param name="sdkResult">SDK调用结果</param>
        /// <param name="apiName">SDK接口名称</param>
        private void CheckSdkResult(int sdkResult, string apiName)
        {
            // Any code other than 1 is logged. Unlisted values, including positive ones, go to the
            // default message.
            if (IsError(sdkResult))
            {
                switch (sdkResult)
                {
                    case CodePortError:
                        s_logger.Info($"调用{apiName}接口发生了端口错误({sdkResult})");
                        break;

                    case CodeReadDataError:
                        s_logger.Info($"调用{apiName}接口端口数据读取发生错误({sdkResult})");
                        break;

                    case CodeDataWrong:
                        s_logger.Info($"调用{apiName}接口读取到了错误的数据({sdkResult})");
                        break;

                    default:
                        s_logger.Info($"调用{apiName}接口发生错误({sdkResult})");
                        break;
                }
            }
        }

        /// <summary>
        /// 判断SDK调用是否出现不可处理的错误
        /// </summary>
        /// <param name="sdkResult"></param>
        /// <returns></returns>
        private static bool IsError(int sdkResult)
        {
            return sdkResult != CodeOk;
        }

        public override ScaleWeightData ResolveWeightData(byte[] weightDataBytes)
        {
            // This class gets its weights from DLL calls, so the byte-parsing entry point always
            // throws.
            throw new NotImplementedException("中崎使用 DLL 接口，不走字节解析流程");
        }

        protected override Task SendGetWeightCmd()
        {
            // Weights are pulled through EB_GetWeight2 in GetWeightInternalAsync, so no command
            // needs to be sent.
            return Task.FromResult(0);
        }
        #endregion core
    }
}
