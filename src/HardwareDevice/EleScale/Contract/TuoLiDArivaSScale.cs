/*
 * Polls the scale with a fixed command and parses the 31-byte text frame it returns.
 * SendGetWeightCmd writes the query through the channel. ResolveWeightData takes the frame ending
 * at the last 0x03 in the received bytes, checks that it begins with 0x02 and hands it to
 * ParsePbxData, which reads a stability flag and a five-character weight in grams. Zero and tare
 * are single commands sent with ExecuteCmdIfConnected.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using NLog;
using HardwareDevice.EleScale.DataTransfer;
using HardwareDevice.Enums;
using HardwareDevice.Extens;
using Printer.HardwareDevice.Device.Channel;

namespace HardwareDevice.EleScale.Contract
{
    /// <summary>
    /// 托利多DArivaS秤
    /// </summary>
    public class TuoLiDArivaSScale : AbstractScaleProcessor
    {
        private static readonly Logger _logger = LogManager.GetLogger("hardware");

        /// <summary>
        /// The query, zero and tare commands differ only in their fourth byte.
        /// </summary>
        private static readonly byte[] GetWeightOrTimeCommand = new byte[] {0x04,0x02,0x31,0x33,0x03};
        private static readonly byte[] ZeroCommand = new byte[] { 0x04, 0x02, 0x31, 0x31, 0x03 };
        private static readonly byte[] TareCommand = new byte[] { 0x04, 0x02, 0x31, 0x32, 0x03 };
        private static readonly byte[] ItemEndSign = new byte[] { 0x03 };
        private static readonly byte[] ItemBeginSign = new byte[] { 0x02 };
        private static readonly byte[] WieghtStable = new byte[] { (byte)'0' };
        private const int ItemLength = 31;

        public TuoLiDArivaSScale(SerialPortChannel serialPortChannel) : base(serialPortChannel)
        {
        }

        protected override async Task SendGetWeightCmd()
        {
            await _channel.SendAsync(GetWeightOrTimeCommand);

            if (_logger.IsTraceEnabled)
                _logger.Trace($"向秤发送命令(hex)：" + GetWeightOrTimeCommand.ToHexString(true));
        }

        public override ScaleWeightData ResolveWeightData(byte[] bytes)
        {
            if (bytes == null || !bytes.Any())
            {
                if (_logger.IsTraceEnabled)
                    _logger.Trace("未读取任何重量数据");

                return ScaleResult.Error;
            }

            if (bytes.Length >= ItemLength)
            {
                // Searching from the end picks the newest frame when several are in the buffer.
                int startIndex = bytes.FindSequenceReversed(ItemEndSign);//从后开始找报文结束符的位置 

                if (startIndex != -1)
                {
                    // Example: with the last 0x03 at index 40, offset = 40 - 31 + 1 = 10, so bytes
                    // 10 to 40 form the frame; a negative offset means that frame is cut off at
                    // the front.
                    var offset = startIndex - ItemLength + ItemEndSign.Length; //向前偏移到报文开始符
                    if (offset > -1)
                    {
                        var pbxData = bytes.Skip(offset).Take(ItemLength);
                        if (pbxData.Take(ItemBeginSign.Length).SequenceEqual(ItemBeginSign))
                        {
                            return ParsePbxData(pbxData.ToArray());
                        }
                    }
                }
            }
            else if (_logger.IsTraceEnabled)
                _logger.Trace($"读取到的重量数据长度小于{ItemLength}，不符合要求无法解析");

            return ScaleResult.Error;
        }

        private ScaleWeightData ParsePbxData(byte[] data)
        {
            // Byte 4 equal to '0' marks a stable reading. Stability is checked first, so a stable
            // frame is Stable even when the weight text is one of the marker strings.
            bool isStable = (data.Skip(4).Take(1).SequenceEqual(WieghtStable));
            var weightByte = data.Skip(6).Take(5).ToArray();
            var weightStr = System.Text.Encoding.ASCII.GetString(weightByte);
            decimal stdWeight = 0.000M;
            WeightStatusNew status;
            if (isStable)
                status = WeightStatusNew.Stable;
            else if (weightStr == "uuuuu")
                status = WeightStatusNew.Error;
            else if (weightStr == "^^^^^")
                status = WeightStatusNew.OverLoad;
            else
                status = WeightStatusNew.Weighting;

            // Only text accepted by IsRightWeightMatch is converted; otherwise NetWeight stays 0.
            // Example: " 1250" loses its space, becomes 1250 and is divided to 1.250.
            if (weightStr.IsRightWeightMatch())
            {
                stdWeight = weightStr.Replace(" ", string.Empty).Replace(",", ".").GetDecimal() / 1000; //托利多的秤返回是克，而分单是kg
                stdWeight = Common.Utils.NumberUtil.RoundFixed(stdWeight, 3);
            }

            return new ScaleWeightData() { Status = status, NetWeight = stdWeight };
        }

        public override void Zero()
        {
            ExecuteCmdIfConnected(ZeroCommand);
        }

        public override void Tare()
        {
            ExecuteCmdIfConnected(TareCommand);
        }
    }
}
