/*
 * Drives a serial scale by writing a one-byte weight request and reading back 15-byte frames. Init
 * sends a setup command and then runs the base initialization. SendGetWeightCmd writes the
 * request. ResolveWeightData finds a complete frame in whatever bytes were read and passes it to
 * ParsePbxData, which turns the status character, the seven-character weight text and the
 * two-character unit into a kilogram value and a WeightStatusNew. Zero writes a zero command
 * straight to the shared channel and retries when the send fails.
 */
using Printer.HardwareDevice.Device.Channel;
using Printer.HardwareDevice.Paramter.Connect;
using HardwareDevice.Common.Attr;
using HardwareDevice.Common.Enums;
using HardwareDevice.Common.Utils;
using HardwareDevice.EleScale.DataTransfer;
using HardwareDevice.Enums;
using HardwareDevice.Extens;
using NLog;
using System.Linq;
using System.Text;
using System.Threading.Tasks;

namespace HardwareDevice.EleScale.Contract
{
    /// <summary>
    /// 顿尖os2x电子秤实现
    /// 手持灰色的电子秤
    /// 指令差异：发送指令时使用间隙字节，比如61 50 42 62 09变为61 20 50 20 42 20 62 20 09
    /// 有间隙字节还是64 20 50 20 42 20 62 20 09
    /// </summary>
    [ClassType(GetDataType.Timer)]
    public class AclasOs2xScale : AbstractScaleProcessor
    {
        private static readonly Logger _logger = NLog.LogManager.GetLogger("hardware");

        /// <summary>
        /// 初始化设备
        /// </summary>
        private static readonly byte[] InitCommand = new byte[]
        {
            0x3C, // <
            0x50, // P
            0x42, // B
            0x3E, // >
            0x09, // Tab
        };

        /// <summary>
        /// 读取秤体称重命令
        /// </summary>
        private static readonly byte[] GetWeightCommand = new byte[]
        {
            0x11
        };

        /// <summary>
        /// 称重数据项长度
        /// </summary>
        private const int ItemLength = 15;

        /// <summary>
        /// A frame is 15 bytes: 0x01 0x02, a status character at index 2, weight text at 3–9, unit
        /// text at 10–11, and 0x03 0x04 at 13–14.
        /// </summary>
        private static readonly byte[] ItemEndSign = new byte[] { 0x03, 0x04 };
        private static readonly byte[] ItemBeginSign = new byte[] { 0x01, 0x02 };

        /// <summary>
        /// 是否成功清零
        /// </summary>
        private bool _clearZeroResult = false;

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="serialPortChannel">串口通道</param>
        public AclasOs2xScale(SerialPortChannel serialPortChannel) : base(serialPortChannel)
        {
        }

        /// <summary>
        /// 初始化电子秤
        /// </summary>
        /// <param name="config">串口连接参数</param>
        /// <returns>表示异步操作的Task</returns>
        protected override async Task Init(SerialPortConnect config)
        {
            await _channel.SendAsync(InitCommand);

            await base.Init(config);
        }

        /// <summary>
        /// 解析称重数据
        /// </summary>
        /// <param name="bytes">原始字节数据</param>
        /// <returns>称重数据结果</returns>
        public override ScaleWeightData ResolveWeightData(byte[] bytes)
        {
            // Null or empty input returns the shared ScaleResult.Error instance instead of
            // throwing.
            if (bytes == null || !bytes.Any())
            {
                return ScaleResult.Error;
            }
            if (bytes.Length < ItemLength)
            {
                _logger.Trace($"读取到的重量数据长度小于{ItemLength}，不符合要求无法解析");
                return ScaleResult.Error;
            }
            // The frame is anchored on the end marker position returned by FindSequenceReversed;
            // -1 means no marker was found.
            var endIndex = bytes.FindSequenceReversed(ItemEndSign);
            if (endIndex == -1)
            {
                _logger.Trace($"读取到的重量数据中未找到结束标识，无法解析");
                return ScaleResult.Error;
            }
            // Works back from the end marker to the frame start. With the marker at 13 in a single
            // 15-byte frame, 13 − 15 + 2 = 0. A marker found too near the front gives a negative
            // start and is rejected.
            var startIndex = endIndex - ItemLength + ItemEndSign.Length;
            if (startIndex <= -1)
            {
                _logger.Trace($"startIndex为-1,无法解析");
                return ScaleResult.Error;
            }
            var sd = bytes.Skip(startIndex).Take(ItemLength);
            var bs = sd.Take(ItemBeginSign.Length);
            // The first two bytes of the candidate frame must be the begin marker; otherwise the
            // bytes are misaligned and Error is returned.
            if (!bs.SequenceEqual(ItemBeginSign))
            {
                return ScaleResult.Error;
            }
            var left = sd.ToArray();
            return ParsePbxData(left);
        }

        private ScaleWeightData ParsePbxData(byte[] data)
        {
            var xtcs = Encoding.Default.GetString(data.Skip(2).Take(1).ToArray());
            var dw = Encoding.Default.GetString(data.Skip(10).Take(2).ToArray());
            // Spaces are stripped and a comma becomes a decimal point before GetDecimal, so "
            // 1,250" is read as 1.250 in the unit given by dw.
            var weight = Encoding.Default.GetString(data.Skip(3).Take(7).ToArray()).Replace(" ", string.Empty).Replace(",", ".").GetDecimal();
            var ts = WeightUtils.ConvertToKilograms(weight, dw);
            WeightStatusNew status;
            // Zero and negative values are classified before the status character is checked, so a
            // zero reading is UnWeight and any negative value is NegativeWeight whatever the
            // character says.
            if (ts == 0)
            {
                status = WeightStatusNew.UnWeight;
            }
            else if (ts < 0)
            {
                status = WeightStatusNew.NegativeWeight;
            }
            else
            {
                // S, U and F map to Stable, Weighting and OverLoad; any other character gives
                // Error but still carries the parsed weight.
                switch (xtcs)
                {
                    case "S":
                        status = WeightStatusNew.Stable;
                        break;
                    case "U":
                        status = WeightStatusNew.Weighting;
                        break;
                    case "F":
                        status = WeightStatusNew.OverLoad;
                        break;
                    default:
                        status = WeightStatusNew.Error;
                        break;
                }
            }
            return new ScaleWeightData(status, ts);
        }

        /// <summary>
        /// 发送获取重量命令
        /// </summary>
        /// <returns>表示异步操作的Task</returns>
        protected override async Task SendGetWeightCmd()
        {
            await _channel.SendAsync(GetWeightCommand);
            if (_logger.IsTraceEnabled)
            {
                _logger.Trace("向秤发送命令(hex)：" + GetWeightCommand.ToHexString(true));
            }
        }

        /// <summary>
        /// 当前的指令需清零后使用
        /// </summary>
        public override async void Zero()
        {
            // The flag is reset so it reflects only this call. The output buffer is discarded
            // before the zero command is written.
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
                // Up to three sends are made, 100 ms apart, stopping at the first one SendAsync
                // reports as successful. Because the method is async void, callers cannot await
                // it, so exceptions are caught and logged here.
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
    }
}
