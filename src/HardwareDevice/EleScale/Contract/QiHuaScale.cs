/*
 * Parses a continuous CR LF terminated text stream pushed by the scale over the serial channel,
 * with no polling command. Init subscribes to the channel's DataReceived event, and Close
 * unsubscribes after the base close. Each chunk is appended to serialBytes, and the newest
 * complete line starting at '=' is cut out and split into comma fields. The resulting weight is
 * raised as an event unless it came back Empty. serialBytes is the only state carried between
 * chunks, and it is trimmed up to the last CR LF each time one is found.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using NLog;
using HardwareDevice.EleScale.DataTransfer;
using HardwareDevice.Enums;
using Printer.HardwareDevice.Device.Channel;
using Printer.HardwareDevice.Paramter;
using Printer.HardwareDevice.Paramter.Connect;
using System.Text;

namespace HardwareDevice.EleScale.Contract
{
    /// <summary>
    /// 七华天平秤
    /// </summary>
    public class QiHuaScale : AbstractScaleProcessor
    {
        private static readonly Logger _logger = LogManager.GetLogger("hardware");

        // 分隔码：CR LF
        private const byte CR = 0x0D;
        private const byte LF = 0x0A;

        // 数据缓存：本地保存当前未处理的字节
        private List<byte> serialBytes = new List<byte>();

        /// <summary>
        /// 七华订阅式通信
        /// </summary>
        /// <param name="serialPortChannel"></param>
        public QiHuaScale(SerialPortChannel serialPortChannel) : base(serialPortChannel)
        {
        }

        protected override Task Init(SerialPortConnect config)
        {
            // Each Init adds one handler and each Close removes one, so the two must stay paired
            // for every chunk to be handled exactly once.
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
            ScaleWeightData weightInfo = ResolveWeightData(e.Data);
            // Chunks that do not yet complete a line give an Empty result and raise nothing.
            if (weightInfo.Status == WeightStatusNew.Empty)
                return;

            RaiseWeightEvent(weightInfo);
        }

        public override ScaleWeightData ResolveWeightData(byte[] weightDataBytes)
        {
            if (weightDataBytes.Length == 0)
                return ScaleResult.EmptyWeight;

            serialBytes.AddRange(weightDataBytes);
            // At least three bytes are needed for a CR LF with something before it.
            if (serialBytes.Count <= 2)
                return ScaleResult.EmptyWeight;

            // 查找最后一个 CR LF，frameEnd 为其后的位置
            int frameEnd = -1;
            // Scanning backwards finds the last complete line. When several lines arrived
            // together, only the newest is parsed and the older ones are removed with it.
            for (int i = serialBytes.Count - 1; i > 0; i--)
            {
                if (serialBytes[i - 1] == CR && serialBytes[i] == LF)
                {
                    frameEnd = i + 1;
                    break;
                }
            }
            // With no CR LF yet, the bytes stay buffered for the next chunk.
            if (frameEnd == -1)
                return ScaleResult.EmptyWeight;

            try
            {
                // 找到 '=' 的位置，前面可能还有 "W" 等数据
                int frameStart = frameEnd > 2 ? serialBytes.LastIndexOf(LF, frameEnd - 3) + 1 : 0;
                // frameStart is one past the previous LF, found by searching back from just before
                // the final CR. Example: buffer "=a\r\n=b\r\n" has frameEnd 8 and the previous LF
                // at 3, so frameStart is 4, '=' is at 4 and frameBytes is "=b\r\n".
                int equalsIndex = serialBytes.IndexOf((byte)'=', frameStart, frameEnd - frameStart);
                // A line without '=' is still removed by the finally block.
                if (equalsIndex == -1)
                    return ScaleResult.EmptyWeight;

                // 获取从 '=' 到 CR LF 的子数组
                byte[] frameBytes = serialBytes.Skip(equalsIndex).Take(frameEnd - equalsIndex).ToArray();
                return ParseQiHuaData(frameBytes); // 需要 frameBytes 的长度 ≥ 3
            }
            catch (Exception ex)
            {
                _logger.Error(ex, $"七华协议数据解析异常");
                return ScaleResult.Error;
            }
            finally
            {
                // Bytes up to the last CR LF are removed after every pass that finds one, including frames
                // without '=' and frames that fail to parse.
                serialBytes.RemoveRange(0, frameEnd);
            }
        }

        /// <summary>
        /// 解析重量协议数据
        /// </summary>
        /// <param name="frameBytes"></param>
        /// <returns></returns>
        private ScaleWeightData ParseQiHuaData(byte[] frameBytes)
        {
            // The last two bytes are the CR LF and are dropped before decoding.
            string dataFrame = Encoding.ASCII.GetString(frameBytes, 0, frameBytes.Length - 2);

            if (!dataFrame.StartsWith("="))
                return ScaleResult.Error;

            dataFrame = dataFrame.Substring(1);  // 去掉 '='

            string[] parts = dataFrame.Split(',');
            // Fewer than six fields fail; extra fields are ignored.
            if (parts.Length < 6)
            {
                _logger.Info("数据格式错误：" + dataFrame);
                return ScaleResult.Error;
            }

            WeightStatusNew weightStatus;
            decimal netWeight = 0;
            decimal tareWeight = 0;

            try
            {
                // 提取数字部分，去掉 " kg" 并转为浮点数
                string netPart = parts[1].Trim();
                // Field 1 is the net weight with any "kg" removed and spaces trimmed, and field 0
                // is the tare; both use current-culture decimal parsing.
                if (!decimal.TryParse(netPart.Replace("kg", "").Trim(), out decimal rawNet))
                {
                    _logger.Info("净重解析失败：" + netPart);
                    return ScaleResult.Error;
                }

                string tarePart = parts[0].Trim();
                if (!decimal.TryParse(tarePart, out decimal rawTare))
                {
                    _logger.Info("皮重解析失败：" + tarePart);
                    return ScaleResult.Error;
                }

                // 提取状态字段
                string tn = parts[2];
                string brt = parts[3];
                string stab = parts[4];
                string op = parts[5];

                // decimal.Round with no mode rounds half to even, so 1.23456 becomes 1.235 while
                // 1.2345 becomes 1.234.
                netWeight = decimal.Round(rawNet, 3);
                tareWeight = decimal.Round(rawTare, 3);


                // 稳定状态解析
                weightStatus = stab switch
                {
                    "S" => WeightStatusNew.Stable,
                    "N" => WeightStatusNew.Weighting,
                    "O" => WeightStatusNew.OverLoad,
                    _ => WeightStatusNew.Error
                };

                // 零点标志单独处理
                if (tn == "Z" && rawNet == 0)
                {
                    // A "Z" in field 2 with a net of exactly 0 overrides whatever field 4 gave,
                    // e.g. Stable becomes UnWeight; a non-zero net keeps the field 4 status.
                    weightStatus = WeightStatusNew.UnWeight;
                }
            }
            catch (Exception ex)
            {
                _logger.Error(ex, $"解析数据帧异常：{dataFrame}");
                // Errors here keep whatever weights were already assigned but mark the result
                // Error.
                weightStatus = WeightStatusNew.Error;
            }

            return new ScaleWeightData { Status = weightStatus, NetWeight = netWeight, TWeight = tareWeight };
        }

        /// <summary>
        /// 七华秤的查询命令不清楚是什么
        /// </summary>
        /// <returns></returns>
        protected override Task SendGetWeightCmd()
        {
            // Nothing is sent; data arrives unrequested through DataReceived.
            return Task.FromResult(0);
        }

        public override void Zero()
        {
            // 置零命令为 5A (‘Z’) + CR LF
            byte[] zeroCmd = new byte[] { 0x5A, 0x0D, 0x0A };
            ExecuteCmdIfConnected(zeroCmd);
        }

        public override void Tare()
        {
            // 去皮命令为 54 (‘T’) + CR LF
            byte[] tareCmd = new byte[] { 0x54, 0x0D, 0x0A };
            ExecuteCmdIfConnected(tareCmd);
        }
    }
}
