/*
 * Drives a scale through the OnePlusOneDll native library rather than the serial channel, so
 * readings are pulled by GetWeightInternalAsync and the byte-based ResolveWeightData path is not
 * used. ConnectAsync opens the library with "port:baud", sets the unit and runs the base Init
 * before marking the scale connected. Each poll copies the library's result text into a shared
 * buffer, splits it into seven comma fields and maps the status field to a WeightStatusNew.
 * _isConnected and the consecutive-failure counter are shared under _errorCountLock. Reaching
 * Ps1xMaxErrorTimes failures in a row closes the connection, so a later ConnectAsync must reopen
 * it.
 */
using System;
using System.Threading.Tasks;
using NLog;
using HardwareDevice.EleScale.DataTransfer;
using HardwareDevice.Enums;
using Printer.HardwareDevice.Device.Channel;
using Printer.HardwareDevice.Paramter.Connect;
using System.Text;
using HardwareDevice.ImportDll;

namespace HardwareDevice.EleScale.Contract
{
    public class OnePlusOneScale : AbstractScaleProcessor
    {
        private static readonly Logger _logger = LogManager.GetLogger("hardware");

        /// <summary>
        /// Reused for every OPO_GetResult call; GetAllValue clears it first so text from the
        /// previous reading never leaks into the next one.
        /// </summary>
        private readonly StringBuilder _weightBuffer = new StringBuilder(100);
        /// <summary>
        /// Guards _isConnected and _ps1xQueryTimes, which are written by connect, close and every
        /// weight poll.
        /// </summary>
        private readonly object _errorCountLock = new object();
        /// <summary>
        /// Counts consecutive failed reads; a successful parse, a connect attempt or a close resets
        /// it to 0.
        /// </summary>
        private int _ps1xQueryTimes = 0;
        private bool _isConnected = false;
        public override bool IsConnected { get => _isConnected; }

        // 最大错误次数
        public int Ps1xMaxErrorTimes { get; set; } = 5;

        public OnePlusOneScale(SerialPortChannel serialPortChannel) : base(serialPortChannel)
        {

        }

        public override void Zero()
        {

            //是否成功执行
            var success = OnePlusOneDll.OPO_Zero();

            // The library signals failure with 0; a failed zero is only logged, and the caller is
            // not told.
            if (success == 0)
            {
                _logger.Info($"壹佳一清零失败或不支持");
            }
        }

        public override void Close()
        {
            // The native connection is closed before the base timer is stopped.
            CloseConnect();

            CloseTimer();
        }

        private void CloseConnect()
        {
            try
            {
                OnePlusOneDll.OPO_Close();
            }
            catch (Exception e)
            {
                _logger.Warn(e, $"壹佳一关闭通信时发生异常");
            }
            finally
            {
                // Runs in finally, so the scale is marked disconnected and the counter cleared
                // even when OPO_Close throws.
                lock (_errorCountLock)
                {
                    _isConnected = false;
                    _ps1xQueryTimes = 0;
                }
            }
        }

        public override void OpenCashBox()
        {
            var result = OnoPlusOnePrintDll.opoPosPrinterOpenCashDrawer();
            // As with the scale calls, 0 from the printer library means the drawer command failed;
            // only a log line results.
            if (result == 0)
            {
                _logger.Info("壹佳一开钱箱失败或不支持");
            }
        }

        public override void Tare()
        {
            //是否成功执行
            var success = OnePlusOneDll.OPO_Tare();

            // Same 0-means-failure rule as Zero; the result is only logged.
            if (success == 0)
            {
                _logger.Info($"壹佳一去皮命令失败或不支持");
            }
        }


        public override async Task<bool> ConnectAsync(SerialPortConnect config)
        {
            try
            {
                // An already open connection is reused, and the port in config is then ignored.
                if (IsConnected)
                    return true;

                _isConnected = false;
                // The library takes port and baud in one string, e.g. PortName "COM3" and BaudRate
                // 9600 give "COM3:9600"; any non-zero return counts as opened.
                var ret = OnePlusOneDll.OPO_Open(@$"{config.PortName}:{config.BaudRate}");
                var isConnected = ret != 0;

                if (isConnected)
                {
                    _logger.Info($"壹佳一连接成功：{config.PortName}:{config.BaudRate}");

                    // 设置单位为千克
                    var unitSuccess = OnePlusOneDll.OPO_SetUnit(0);  // 0=千克
                    // A failed unit change is logged but does not fail the connection.
                    if (unitSuccess == 0)
                    {
                        _logger.Info($"壹佳一设置单位为 kg 失败");
                    }

                    // Base initialisation runs before _isConnected turns true, so polls keep
                    // returning ScaleResult.Error until Init has finished.
                    await Init(config);

                    lock (_errorCountLock)
                    {
                        _isConnected = true;
                        _ps1xQueryTimes = 0;
                    }
                }
                else
                {
                    // A failed open leaves _isConnected false and only clears the counter.
                    lock (_errorCountLock)
                    {
                        _ps1xQueryTimes = 0;
                    }
                }

                return isConnected;
            }
            catch (Exception e)
            {
                _logger.Error(e, $"壹佳一连接异常");
                return false;
            }
        }


        // GetWeight 基类调用的核心方法，封装重量获取逻辑
        protected override async Task<ScaleWeightData> GetWeightInternalAsync()
        {
            // While disconnected, no library call is made and the failure counter is left
            // unchanged.
            if (!_isConnected)
                return ScaleResult.Error;

            // 直接同步获取数据
            string rawData = GetAllValue();

            (bool success, ScaleWeightData weightData) = ResolveData(rawData);

            // Example with the default limit of 5: four failed reads log counts 1 to 4, and the
            // fifth calls Close and resets the counter. After that, the check at the top returns
            // Error without reading.
            lock (_errorCountLock)
            {
                if (success)
                {
                    _ps1xQueryTimes = 0;
                }
                else
                {
                    _ps1xQueryTimes++;
                    // Close re-enters _errorCountLock through CloseConnect on the same thread,
                    // which C# monitors allow.
                    if (_ps1xQueryTimes >= Ps1xMaxErrorTimes)
                    {
                        // 通信异常，立即关闭连接
                        Close();
                        _logger.Info($"壹佳一连续{Ps1xMaxErrorTimes}次通信失败，已断开连接");
                        _ps1xQueryTimes = 0;
                    }
                    else
                    {
                        _logger.Info($"壹佳一通信异常，累计失败次数: {_ps1xQueryTimes}");
                    }
                }
            }

            // An unknown status code still returns its parsed weights with Status Error; the
            // fallback covers a null result.
            return weightData ?? ScaleResult.Error;
        }

        private string GetAllValue()
        {

            _weightBuffer.Clear();
            // Non-zero means the library filled the buffer; 0 yields an empty string, which
            // ResolveData counts as a failure.
            var success = OnePlusOneDll.OPO_GetResult(_weightBuffer);
            if(success != 0)
            {
                return _weightBuffer.ToString();
            }
            else
            {
                _logger.Info("OPO_GetResult 调用失败（返回0）");
                return string.Empty;
            }
        }

        /// <summary>
        /// 解析重量数据，共7个字段：第2个为状态，第5个为净重，第6个为皮重
        /// </summary>
        private (bool success, ScaleWeightData data) ResolveData(string value)
        {
            try
            {
                if (string.IsNullOrEmpty(value))
                {
                    return (false, ScaleResult.Error);
                }

                // Fields are taken by position: "a,S,b,c,1.250,0.100,d" gives status "S", net
                // 1.250 and tare 0.100.
                string[] pieces = value.Split(',');

                // Anything but exactly seven fields is a failed read, including a trailing comma
                // that adds an empty eighth.
                if (pieces.Length != 7)
                {
                    _logger.Info($"重量数据字段数量错误（期望7，实际{pieces.Length}）: {value}");
                    return (false, ScaleResult.Error);
                }
                string status;
                string netWeight;

                status = pieces[1];
                netWeight = pieces[4];  // 净重在 pieces[4]
                string tareWeightStr = pieces[5]; // 皮重 tare

                // Parsing uses the current culture. An unparseable net weight is a failure, while
                // an unparseable tare just becomes 0.
                if (!decimal.TryParse(netWeight, out decimal weight))
                {
                    _logger.Info("净重解析失败: '" + netWeight + "'");
                    return (false, ScaleResult.Error);
                }
                if (!decimal.TryParse(tareWeightStr, out decimal tareWeight))
                    tareWeight = 0;
                ScaleWeightData weightData = new ScaleWeightData
                {
                    NetWeight = weight,
                    TWeight = tareWeight,
                };

                // "F" gives Load for a positive weight and OverLoad for zero or negative. "S"
                // gives Stable unless the weight is exactly 0, which is UnWeight, and "U" gives
                // Weighting. Any other code counts as a failed read, though its weights are still
                // returned with Status Error.
                switch (status)
                {
                    case "F":
                        weightData.Status = (weight > 0) ? WeightStatusNew.Load : WeightStatusNew.OverLoad;
                        break;
                    case "S":
                        weightData.Status = (weight != 0) ? WeightStatusNew.Stable : WeightStatusNew.UnWeight;
                        break;
                    case "U":
                        weightData.Status = WeightStatusNew.Weighting;
                        return (true, weightData);
                    default:
                        _logger.Info("未知重量状态码: '" + status + "', 原始数据: " + value);
                        weightData.Status = WeightStatusNew.Error;
                        return (false, weightData);
                }
                return (true, weightData);
            }
            catch (Exception ex)
            {
                _logger.Error(ex, "壹佳一数据解析异常，原始数据: " + value);
                return (false, ScaleResult.Error);
            }
        }

        /// <summary>
        /// Readings come from the native library in GetWeightInternalAsync, so this byte-frame
        /// parser only returns an error.
        /// </summary>
        public override ScaleWeightData ResolveWeightData(byte[] weightDataBytes)
        {
            return ScaleResult.Error;
        }

        /// <summary>
        /// 壹佳一秤好像没有请求命令
        /// </summary>
        /// <returns></returns>
        protected override Task SendGetWeightCmd()
        {
            // Nothing is sent; the library is queried directly on each poll.
            return Task.FromResult(0);
        }
    }
}
