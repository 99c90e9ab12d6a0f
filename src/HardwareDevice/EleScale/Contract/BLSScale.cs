/*
 * Talks to a BLS scale over a serial channel by sending text commands and decoding 14-byte text
 * frames into kilogram readings. SendGetWeightCmd, Zero and Tare each encode a command string with
 * DataEncoding and send it. The replies reach ResolveWeightData, which cuts the newest complete
 * frame out of the buffer and hands it to ParseData. ParseData reads the status, weight and unit
 * fields at fixed offsets, converts the weight to kilograms and picks a WeightStatusNew value.
 */
using System;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using Printer.HardwareDevice.Device.Channel;
using HardwareDevice.Enums;
using HardwareDevice.Extens;
using HardwareDevice.EleScale.DataTransfer;
using NLog;
using HardwareDevice.Common.Utils;

namespace HardwareDevice.EleScale.Contract
{
    /// <summary>
    /// BSL电子秤设备处理器
    /// </summary>
    public class BLSScale : AbstractScaleProcessor
    {
        /// <summary>
        /// Length of one frame, counted back from and including the end byte; a buffer shorter than
        /// this is rejected before any search.
        /// </summary>
        private const int ItemLength = 14;

        private static readonly Logger _logger = LogManager.GetLogger("hardware");

        //获取重量数据指令
        private static readonly String GetWeightCommand = "0x000C0008";

        /// <summary>
        /// 包的结束符
        /// </summary>
        private static readonly byte[] ItemEndSign = { 0x04 };

        /// <summary>
        /// 包的开始符
        /// </summary>
        private static readonly byte[] ItemBeginSign = { 0x03 };

        /// <summary>
        /// 电子秤 数据解码
        /// </summary>
        public Encoding DataEncoding { get; set; } = Encoding.UTF8;

        /// <summary>
        /// 命令-清零
        /// </summary>
        private static readonly string ZeroCommand = "0x000C0007";

        /// <summary>
        /// 命令-去皮
        /// </summary>
        private static readonly string TareCommand = "0x000C0009";

        /// <inheritdoc />
        public BLSScale(SerialPortChannel serialPortChannel) : base(serialPortChannel)
        {
        }

        /// <summary>
        ///     向电子秤 发送指令
        /// </summary>
        /// <param name="cmd">指令</param>
        private Task SendStringDataAsync(string cmd)
        {
           // The command string is encoded character by character with DataEncoding, so the text
           // of the constant goes on the wire, not a numeric value.
           return _channel.SendAsync(DataEncoding.GetBytes(cmd));
        }

        /// <inheritdoc />
        protected override async Task SendGetWeightCmd()
        {
            await SendStringDataAsync(GetWeightCommand);
            if (_logger.IsTraceEnabled)
                _logger.Trace("向秤发送命令(hex)：" + GetWeightCommand);
        }

        /// <inheritdoc />
        public override ScaleWeightData ResolveWeightData(byte[] bytes)
        {
            if (bytes == null || !bytes.Any())
            {
                if (_logger.IsTraceEnabled)
                    _logger.Trace($"未读取任何重量数据");
                return ScaleResult.Error;
            }

            if (bytes.Length >= ItemLength)
            {
                _logger.Debug("重量1:" + Encoding.UTF8.GetString(bytes.ToArray()));
                // The end byte found by the reverse search fixes where the frame is cut; -1 means
                // no end byte, which gives Error.
                var sign = bytes.FindSequenceReversed(ItemEndSign);
                if (sign != -1)
                {
                    // Example: with the end byte at position 20, index is 20 - 14 + 1 = 7, so
                    // bytes 7 to 20 form the frame. An end byte fewer than 13 bytes from the start
                    // gives a negative index and Error.
                    var index = (sign - ItemLength + ItemEndSign.Length);
                    if (index > -1)
                    {
                        var middleData = bytes.Skip(index).Take(ItemLength);
                        return ParseData(middleData.ToArray());
                    }
                }
            }
            else
            {
                if (_logger.IsTraceEnabled)
                    _logger.Trace($"读取到的重量数据长度小于{ItemLength}，不符合要求无法解析");
            }

            return ScaleResult.Error;
        }

        /// <summary>
        ///     解析秤的重量数据
        /// </summary>
        /// <param name="data">命令</param>
        /// <returns></returns>
        private ScaleWeightData ParseData(byte[] data)
        {
            var scaleData = new ScaleWeightData();
            // Fixed offsets inside the 14-byte frame: byte 1 is the status letter, bytes 3 to 8
            // the six-character weight and bytes 9 and 10 the two-letter unit; the other bytes are
            // not read.
            var status = Encoding.UTF8.GetString(data.Skip(1).Take(1).ToArray());
            var unitStr = Encoding.UTF8.GetString(data.Skip(9).Take(2).ToArray());
            var weightStr = Encoding.UTF8.GetString(data.Skip(3).Take(6).ToArray());
            // Spaces are removed and a comma becomes a point before parsing, so a field like '
            // 1,250' becomes the text 1.250.
            var weight = StringUtils.GetDecimal(weightStr.Replace(" ", String.Empty).Replace(",", "."));

            if (_logger.IsTraceEnabled)
            {
                _logger.Trace("截取的字符:" + Encoding.UTF8.GetString(data.ToArray()));
                _logger.Trace("截取的字符status:" + status);
                _logger.Trace("截取的字符unit:" + unitStr);
                _logger.Trace("截取的字符weightStr:" + weightStr);
            }

            // Stays 0 for any unit not listed below, so an unknown unit ends as UnWeight whatever
            // the scale showed.
            var kg = 0.000m; //订单是按KG算的 所以转为KG

            switch (unitStr.ToUpper())
            {
                case "KG":
                    kg = weight;
                    break;
                case "TJ": //1TJ=0.6KG
                    kg = weight * 0.6m;
                    break;
                case "TL":
                    // 37.5 / 1000 is 0.0375 kg per TL. Example: 10 TL is 0.375 kg.
                    kg = weight * 37.5m / 1000m;
                    break;
                case "SJ": //1SJ=1/2KG
                    kg = weight / 2m;
                    break;
                case "LB": //1LB=0.454KG
                    // Example: 2 LB gives 0.908 kg.
                    kg = weight * 0.454m;
                    break;
            }

            kg = NumberUtil.RoundFixed(kg, 3);
            scaleData.NetWeight = kg;

            // The sign of the converted weight is checked first; the status letter is consulted
            // only for a positive weight, so an overload letter with a zero reading still yields
            // UnWeight.
            if (kg == 0)
            {
                scaleData.Status = WeightStatusNew.UnWeight; //"没有称到重量";
            }
            else if (kg < 0)
            {
                scaleData.Status = WeightStatusNew.NegativeWeight; //"称出负重";
            }
            else
            {
                switch (status)
                {
                    case "S":
                        scaleData.Status = WeightStatusNew.Stable; //"秤已经稳定的称出了重量";
                        break;
                    case "U":
                        scaleData.Status = WeightStatusNew.Weighting; //"秤不稳定，称量值变化中";
                        break;
                    case "F":
                        scaleData.Status = WeightStatusNew.OverLoad; //"称重量超过最大称量值";
                        break;
                    default:
                        scaleData.Status = WeightStatusNew.Error; //"错误";
                        break;
                }
            }

            return scaleData;
        }

        /// <summary>
        /// 清零
        /// </summary>
        public override async void Zero()
        {
            // Without a connection the command is skipped and nothing is reported to the caller.
            if (IsConnected) await SendStringDataAsync(ZeroCommand);
        }

        /// <summary>
        /// 去皮
        /// </summary>
        public override async void Tare()
        {
            if (IsConnected) await SendStringDataAsync(TareCommand);
        }
    }
}
