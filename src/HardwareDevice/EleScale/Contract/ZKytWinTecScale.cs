/*
 * Parses weight frames that a serial scale pushes to the channel. Init subscribes to DataReceived,
 * and each received buffer goes through ResolveWeightData. That method finds the end sign, sizes
 * the frame as an 18-byte fixed part plus 9 bytes for each optional Z or L item present, and
 * checks the three-byte begin sign. ParsePbxData then reads the status bit and a six-character
 * weight. Results other than Error are raised through RaiseWeightEvent, and Close unsubscribes. No
 * polling command is sent.
 */
using HardwareDevice.Common.Utils;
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
    /// 中科壹通电子秤
    /// </summary>
    public class ZKytWinTecScale : AbstractScaleProcessor
    {
        private static readonly Logger _logger = LogManager.GetLogger("hardware");
        private static string unit = "KG";
        /// <summary>
        /// 附加数据项字节长度
        /// </summary>
        private static readonly int OptionalItemLength = 9;
        /// <summary>
        /// 固定数据项字节长度
        /// </summary>
        private static readonly int FixedItemLength = 18;
        /// <summary>
        /// 数据项结束符
        /// </summary>
        private static readonly byte[] ItemEndSign = new byte[] { 0x0D, 0x0A };
        /// <summary>
        /// 数据项起始符
        /// </summary>
        private static readonly byte[] ItemBeginSign = new byte[] { 0x57, 0x47, 0x54 };
        /// <summary>
        /// 强制置零附加项
        /// </summary>
        private static readonly byte[] ZSign = new byte[] { 0x5A };
        /// <summary>
        /// 低位过载
        /// </summary>
        private static readonly byte[] LSign = new byte[] { 0x4C };

        private static readonly byte[] ZeroCommand = new byte[] { 0x5A, 0x45, 0x52, 0x4F, 0x0D, 0x0A };

        private static readonly byte[] TareCommand = new byte[] { 0x5A, 0x45, 0x52, 0x4F, 0x0D, 0x0A };

        public ZKytWinTecScale(Printer.HardwareDevice.Device.Channel.SerialPortChannel serialPortChannel) : base(serialPortChannel)
        {
        }

        protected override Task Init(Printer.HardwareDevice.Paramter.Connect.SerialPortConnect config)
        {
            // The subscription is made here and removed in Close, so each buffer the channel
            // raises is parsed while the scale is open.
            _channel.DataReceived += _channel_DataReceived;
            return Task.FromResult(0);
        }

        public override void Close()
        {
            base.Close();
            _channel.DataReceived -= _channel_DataReceived;
        }

        private void _channel_DataReceived(object sender, Printer.HardwareDevice.Paramter.DeviceDataReceivedEventArgs e)
        {
            ScaleWeightData resolvedWeightData = ResolveWeightData(e.Data);
            // Unparseable buffers are dropped without raising any event.
            if (resolvedWeightData.Status == WeightStatusNew.Error)
            {
                return;
            }
            RaiseWeightEvent(resolvedWeightData);
        }

        public override ScaleWeightData ResolveWeightData(byte[] bytes)
        {
            ScaleWeightData result = ScaleResult.Error;
            if (bytes == null || !bytes.Any())
            {
                if (_logger.IsTraceEnabled)
                {
                    _logger.Trace("未读取任何重量数据");
                }
                return ScaleResult.Error;
            }
            //数据项长度
            if (bytes.Length >= FixedItemLength)
            {
                //结束符索引
                int endSignIndex = bytes.FindSequenceReversed(ItemEndSign);
                //附加项标识起始索引
                int zSignIndex = bytes.FindSequence(endSignIndex - (OptionalItemLength * 2), ZSign);
                int lSignIndex = bytes.FindSequence(endSignIndex - (OptionalItemLength * 2), LSign);
                //数据项长度,需要读取的字节长度
                int skipLength = FixedItemLength;
                if (zSignIndex != -1)
                {
                    //强制置零列
                    skipLength += OptionalItemLength;
                }
                if (lSignIndex != -1)
                {
                    skipLength += OptionalItemLength;
                }
                // The frame is the skipLength bytes just before the end sign. For example, with
                // the end sign at index 30 and only Z present, skipLength is 27 and bytes 3 to 29
                // are taken. A negative start leaves the result as Error.
                int startSkipIndex = endSignIndex - skipLength;
                if (startSkipIndex > -1)
                {
                    var dataItem = bytes.Skip(startSkipIndex).Take(skipLength);
                    // The frame is parsed only if its first three bytes equal ItemBeginSign;
                    // otherwise Error is returned.
                    if (dataItem.Take(ItemBeginSign.Length).SequenceEqual(ItemBeginSign))
                    {
                        result = ParsePbxData(dataItem.ToArray());
                    }
                }
            }
            else
            {
                if (_logger.IsTraceEnabled)
                {
                    _logger.Trace($"读取到的重量数据长度小于固定长度:{FixedItemLength}，不符合要求无法解析");
                }
            }
            return result;
        }

        private ScaleWeightData ParsePbxData(byte[] data)
        {
            // Offset 4 holds the status byte, and bit 0 of it is used as the stability flag.
            var statusByte = data.Skip(4).Take(1).ToArray()[0];
            //状态
            int state = GetBit(statusByte, 0);
            var weightData = data.Skip(5).Take(6);
            // Offsets 5 to 10 are ASCII weight text. Spaces are removed before parsing, and the
            // value is rounded to three places.
            var weightDecimal = NumberUtil.RoundFixed(Extens.StringUtils.GetDecimal(Encoding.ASCII.GetString(weightData.ToArray()).Replace(" ", string.Empty)), 3);
            WeightStatusNew weightStatus;
            // Zero weight counts as UnWeight and a negative weight as NegativeWeight, whatever the
            // status bit says; only a positive weight uses the bit to choose Stable or Weighting.
            if (weightDecimal == decimal.Zero)
            {
                weightStatus = WeightStatusNew.UnWeight;
            }
            else if (weightDecimal < decimal.Zero)
            {
                weightStatus = WeightStatusNew.NegativeWeight;
            }
            else
            {
                if (state > 0)
                {
                    weightStatus = WeightStatusNew.Stable;
                }
                else
                {
                    weightStatus = WeightStatusNew.Weighting;
                }
            }
            return new ScaleWeightData()
            {
                Status = weightStatus,
                NetWeight = weightDecimal
            };
        }

        public override void Zero()
        {
            ExecuteCmdIfConnected(ZeroCommand);
        }

        public override void Tare()
        {
            ExecuteCmdIfConnected(TareCommand);
        }

        public static int GetBit(byte b, int index)
        {
            // Shift binds tighter than &, so this is b & (1 << index). For example, GetBit(0x05,
            // 2) masks with 4 and returns 1.
            int maskedBit = b & 1 << index;
            return maskedBit > 0 ? 1 : 0;
        }

        protected override Task SendGetWeightCmd()
        {
            return Task.FromResult(0);
        }
    }
}
