/*
 * Handles a scale whose readings arrive through the channel's DataReceived event rather than in
 * answer to a request: Init only attaches OnChannelDataReceived, and SendGetWeightCmd sends
 * nothing. Each received buffer goes through ResolveWeightData, which finds a frame by its end
 * marker, and ParsePs1xData, which checks the markers, parses the weight text and converts it to
 * kilograms by unit code. Only results that are not Error are passed to RaiseWeightEvent. Close
 * detaches the handler after base.Close. Zero and Tare write fixed commands with retries, and Tare
 * pauses the base timer while it does.
 */
using Printer.HardwareDevice.Device.Channel;
using Printer.HardwareDevice.Paramter;
using Printer.HardwareDevice.Paramter.Connect;
using HardwareDevice.Common.Enums;
using HardwareDevice.EleScale.DataTransfer;
using HardwareDevice.Enums;
using HardwareDevice.Extens;
using NLog;
using System;
using System.Linq;
using System.Text;
using System.Threading.Tasks;

namespace HardwareDevice.EleScale.Contract
{
    /// <summary>
    /// 顶尖PS1X电子秤实现
    /// </summary>
    public class AclasPS1XScale : AbstractScaleProcessor
    {
        private static readonly Logger _logger = NLog.LogManager.GetLogger("hardware");

        /// <summary>
        /// 读取秤体称重命令
        /// </summary>
        private static readonly byte[] GetWeightCommand = new byte[]
        {
            0x05
        };

        /// <summary>
        /// 数据项长度
        /// </summary>
        private const int ItemLength = 15;

        private static readonly byte[] ItemEndSign = new byte[] { 0x03, 0x04 };
        private static readonly byte[] ItemBeginSign = new byte[] { 0x01, 0x02 };

        /// <summary>
        /// 是否成功清零
        /// </summary>
        private bool _clearZeroResult = false;

        /// <summary>
        /// 是否成功去皮
        /// </summary>
        private bool _traeResult = false;

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="serialPortChannel">串口通道</param>
        public AclasPS1XScale(SerialPortChannel serialPortChannel) : base(serialPortChannel)
        {
        }

        /// <summary>
        /// 开钱箱（不支持）
        /// </summary>
        public override void OpenCashBox()
        {
            // Only logs a warning; nothing is sent to the device.
            _logger.Warn("顶尖PS1X不支持开钱箱");
        }

        /// <summary>
        /// 关闭电子秤并取消数据接收事件
        /// </summary>
        public override void Close()
        {
            base.Close();
            // Detaching here means a later Init after Close subscribes the handler once rather
            // than twice.
            _channel.DataReceived -= OnChannelDataReceived;
        }

        /// <summary>
        /// 初始化电子秤
        /// </summary>
        /// <param name="config">串口连接参数</param>
        /// <returns>表示异步操作的Task</returns>
        protected override Task Init(SerialPortConnect config)
        {
            // In this class, readings come only through DataReceived; the returned task is already
            // complete.
            _channel.DataReceived += OnChannelDataReceived;
            return Task.FromResult(0);
        }

        /// <summary>
        /// 送数接收
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnChannelDataReceived(object sender, DeviceDataReceivedEventArgs e)
        {
            // Each received chunk is parsed on its own, with nothing buffered across events. A
            // chunk without a full frame yields Error and is dropped silently instead of being
            // raised.
            var convertData = ResolveWeightData(e.Data);
            if (convertData.Status == WeightStatusNew.Error)
            {
                return;
            }
            RaiseWeightEvent(convertData);
        }

        /// <summary>
        /// 解析称重数据
        /// </summary>
        /// <param name="bytes">原始字节数据</param>
        /// <returns>称重数据结果</returns>
        public override ScaleWeightData ResolveWeightData(byte[] bytes)
        {
            if (bytes == null || !bytes.Any())
            {
                return ScaleResult.Error;
            }
            if (bytes.Length < ItemLength)
            {
                _logger.Trace($"读取到的重量数据长度小于{ItemLength}，不符合要求无法解析");
                return ScaleResult.Error;
            }
            // Example: with the end marker at 20 in a 22-byte buffer, startIndex = 20 − 15 + 2 =
            // 7, so bytes 7–21 form the frame.
            var endIndex = bytes.FindSequenceReversed(ItemEndSign);
            if (endIndex == -1)
            {
                _logger.Trace($"读取到的重量数据中未找到结束标识，无法解析");
                return ScaleResult.Error;
            }
            var startIndex = endIndex - ItemLength + ItemEndSign.Length;
            if (startIndex <= -1)
            {
                _logger.Trace($"startIndex为-1,无法解析");
                return ScaleResult.Error;
            }
            var sd = bytes.Skip(startIndex).Take(ItemLength);
            var bs = sd.Take(ItemBeginSign.Length);
            // The extracted frame must start with 0x01 0x02; otherwise Error is returned without
            // logging.
            if (!bs.SequenceEqual(ItemBeginSign))
            {
                return ScaleResult.Error;
            }
            var left = sd.ToArray();
            return ParsePs1xData(left);
        }

        private ScaleWeightData ParsePs1xData(byte[] data)
        {
            try
            {
                if (data == null || data.Length < ItemLength)
                    return ScaleResult.Error;

                // 帧校验
                if (data[0] != 0x01 || data[1] != 0x02 || data[13] != 0x03 || data[14] != 0x04)
                    return ScaleResult.Error;

                // 状态位
                string xtcs = Encoding.Default.GetString(data, 2, 1); // S / U / F

                // 重量字符串
                string dw = Encoding.Default.GetString(data, 3, 7);


                // 单位
                string weightStr = Encoding.Default.GetString(data, 10, 2); // "g", "kg", "lb"

                // 转浮点数
                if (!decimal.TryParse(dw.Replace(" ", "").Replace(",", ".").Trim(),
                        System.Globalization.NumberStyles.Float,
                        System.Globalization.CultureInfo.InvariantCulture,
                        out decimal gram))
                {
                    _logger.Warn($"PS1X: 无法解析重量字符串 '{dw}'");
                    return ScaleResult.Error;
                }

                // 按单位转换为千克
                decimal kg;
                // The unit code is upper-cased before matching, so "kg" and "Kg" both hit KG. Each
                // other listed code multiplies by its factor (for example, 2.000 with TJ gives
                // 1.2000). Unknown codes keep the parsed value unchanged.
                string src = weightStr.ToUpperInvariant();
                switch (src)
                {
                    case "KG":
                        kg = gram;
                        break;
                    case "TJ": // kg × 0.6
                        kg = gram * 0.6m;
                        break;
                    case "TL": // kg × 0.0375
                        kg = gram * 0.0375m;
                        break;
                    case "SJ": // kg × 0.5
                        kg = gram * 0.5m;
                        break;
                    case "LB": // lb × 0.454
                        kg = gram * 0.454m;
                        break;
                    default:
                        // 未知单位直接原值
                        kg = gram;
                        break;
                }

                WeightStatusNew status;
                // Classification uses the converted value. Zero is UnWeight and negative is Load.
                // Positive values depend on the status character: only S and U are recognised, and
                // anything else, including F, gives Error.
                if (kg == 0)
                {
                    status = WeightStatusNew.UnWeight;
                }
                else if (kg < 0)
                {
                    status = WeightStatusNew.Load;
                }
                else
                {
                    // 稳定状态
                    switch (xtcs)
                    {
                        case "S":
                            status = WeightStatusNew.Stable;
                            break;
                        case "U":
                            status = WeightStatusNew.Weighting;
                            break;
                        default:
                            status = WeightStatusNew.Error;
                            break;
                    }
                }

                // The weight is rounded to three decimals, and TWeight keeps its default of zero.
                return new ScaleWeightData() { NetWeight = Math.Round(kg, 3), Status = status };
            }
            catch (Exception ex)
            {
                // Any exception is logged together with the frame as dash-separated hex, then
                // reported as Error so it does not propagate into the DataReceived handler.
                var hex = data != null ? BitConverter.ToString(data) : "null";
                _logger.Error(ex, $"PS1X 接收秤体数据转换异常，原始数据: {hex}");
                return ScaleResult.Error;
            }
        }

        /// <summary>
        /// 当前的指令需清零后使用
        /// </summary>
        public override async void Zero()
        {
            // Up to three writes of the zero command are made, 100 ms apart, stopping at the first
            // success. Because the method is async void, callers cannot await it, and errors are
            // only logged.
            _clearZeroResult = false;
            try
            {
                _channel.DiscardOutBuffer();
                _clearZeroResult = await _channel.SendAsync(new byte[] { 60, //<
                    90, //Z
                    75, //K
                    62, //>
                    9 //Tab
                });
                if (!_clearZeroResult)
                {
                    await Task.Delay(100);
                    _clearZeroResult = await _channel.SendAsync(new byte[] { 60, //<
                        90, //Z
                        75, //K
                        62, //>
                        9 //Tab
                    });
                    if (!_clearZeroResult)
                    {
                        await Task.Delay(100);
                        await _channel.SendAsync(new byte[] { 60, //<
                        90, //Z
                        75, //K
                        62, //>
                        9 //Tab
                    });
                    }
                }
            }
            catch (System.Exception ex)
            {
                _logger.Error(ex, "清零异常");
            }
        }

        /// <summary>
        /// 去皮
        /// </summary>
        public override async void Tare()
        {
            _traeResult = false;
            try
            {
                // The base timer is stopped while the tare command is written and restarted in
                // finally, so it resumes even when sending throws.
                StopTimer();
                _channel.DiscardOutBuffer();
                // The tare command differs from the zero command only in its second byte; the
                // retry pattern is the same as in Zero.
                _traeResult = await _channel.SendAsync(new byte[] { 60, //<
                    84, //T
                    75, //K
                    62, //>
                    9 //Tab
                });
                if (!_traeResult)
                {
                    await Task.Delay(100);
                    _traeResult = await _channel.SendAsync(new byte[] { 60, //<
                        84, //T
                        75, //K
                        62, //>
                        9 //Tab
                    });
                    if (!_traeResult)
                    {
                        await Task.Delay(100);
                        await _channel.SendAsync(new byte[] { 60, //<
                        84, //T
                        75, //K
                        62, //>
                        9 //Tab
                    });
                    }
                }
            }
            catch (System.Exception ex)
            {
                _logger.Error(ex, "去皮异常");
            }
            finally
            {
                ResetTimer();
            }
        }

        /// <summary>
        /// 发送获取重量命令
        /// </summary>
        /// <returns>表示异步操作的Task</returns>
        protected override Task SendGetWeightCmd()
        {
            // Returns an already completed task; this class sends no polling request.
            return Task.FromResult(0);
        }
    }
}
