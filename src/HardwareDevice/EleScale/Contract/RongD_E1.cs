/*
 * Decodes fixed 19-byte frames the scale sends unrequested; zero and tare are sent as short
 * STX/ETX commands. ResolveWeightData finds the first frame in the given chunk with the right
 * start, end and checksum, and ParseScaleData turns it into integer fields and a state code. Those
 * fields are formatted into a comma string that RongDaPcReceiveDataEvent splits again and converts
 * to a decimal weight and a status. Integer weights are treated as thousandths, so 12345 becomes
 * 12.345. Nothing is buffered between calls, so a frame split across two chunks is not found.
 */
using System;
using System.Threading.Tasks;
using NLog;
using HardwareDevice.EleScale.DataTransfer;
using HardwareDevice.Enums;
using HardwareDevice.Extens;
using Printer.HardwareDevice.Device.Channel;

namespace HardwareDevice.EleScale.Contract
{
    public class RongD_E1 : AbstractScaleProcessor
    {
        private static readonly Logger _logger = LogManager.GetLogger("hardware");

        public RongD_E1(SerialPortChannel serialPortChannel) : base(serialPortChannel)
        {
        }

        // 解析重量数据
        public override ScaleWeightData ResolveWeightData(byte[] weightDataBytes)
        {
            // A chunk holding no valid frame gives an Error result; ParseScaleData then checks the
            // same frame again.
            byte[] firstCompleteMsg = ExtractFirstCompleteMessage(weightDataBytes);
            if (firstCompleteMsg == null)
            {
                return ScaleResult.Error;
            }

            // 使用新的解析方法
            int netWeight = 0, tareWeight = 0, isStable = 0, atZero = 0, atTare = 0;
            int state = ParseScaleData(firstCompleteMsg,
                out netWeight, out tareWeight, out isStable, out atZero, out atTare);
            // State 0 from a failed check is carried through the string and rejected by
            // RongDaPcReceiveDataEvent.
            string param = string.Format("{0},{1},{2},{3},{4},{5}",
                state, netWeight, tareWeight, isStable, atZero, atTare);
            return RongDaPcReceiveDataEvent(param);
        }

        /// <summary>
        /// 解析&amp;显示 参数
        /// 说明：1.param[0] = 1 为正常，param[0] = 3 为超载 2.param[3] &gt; 0 重量处于稳定状态
        /// </summary>
        private ScaleWeightData RongDaPcReceiveDataEvent(string param)
        {
            WeightStatusNew weightStatus = WeightStatusNew.Empty;
            decimal netweight = 0;
            decimal tareWeight = 0;
            try
            {
                if (string.IsNullOrEmpty(param))
                {
                    return ScaleResult.Error;
                }
                string[] pram = param.Split(',');
                if (pram.Length != 6)
                {
                    _logger.Warn("容大E1秤获取重量非法:" + param);
                    return ScaleResult.Error;
                }
                // int.Parse throws on bad text, and the catch below then returns whatever status
                // and weights were set before the throw.
                int state = int.Parse(pram[0]);
                int weight = int.Parse(pram[1]);
                int tareWeightValue = int.Parse(pram[2]);
                int isStable = int.Parse(pram[3]);

                bool isOverLoad = false;
                // State 1 is a normal reading and 3 is over range; any other value, including 0,
                // is an Error.
                if (state == 1) //正常
                {
                    isOverLoad = false;
                }
                else if (state == 3) //超载
                {
                    isOverLoad = true;
                    weightStatus = WeightStatusNew.OverLoad;
                }
                else
                {
                    return ScaleResult.Error;
                }

                // Splits the signed integer into whole units and three decimal digits: -1250 gives
                // weightBit 1 and weightValue 250, so the text is "-1.250". Integer division
                // truncates toward zero, so -250 gives weightBit 0, and the sign comes only from
                // the weight < 0 test.
                int weightBit = weight / 1000;
                if (weightBit < 0)
                {
                    weightBit = 0 - weightBit;
                }

                int weightValue = weight % 1000;
                if (weightValue < 0)
                {
                    weightValue = 0 - weightValue;
                }

                // ten, ge and liang are the hundreds, tens and units of weightValue, so 345 gives
                // 3, 4 and 5, written after the point as ".345".
                int ten = weightValue / 100;
                int ge = weightValue % 100;
                ge = ge / 10;
                int liang = weightValue % 10;

                // An over-range reading keeps NetWeight at 0.
                if (isOverLoad)
                {
                    weightStatus = WeightStatusNew.OverLoad;
                }
                else
                {
                    if (weight < 0)
                    {
                        netweight = (string.Format("{0}{1}.{2}{3}{4}", "-", weightBit, ten, ge, liang)).GetDecimal();
                    }
                    else
                    {
                        netweight = (string.Format("{0}{1}.{2}{3}{4}", "", weightBit, ten, ge, liang)).GetDecimal();
                    }

                    // A negative net is reported as Load, a positive one as Stable or Weighting by
                    // the stability flag, and exactly 0 as UnWeight.
                    if (netweight < 0)
                    {
                        weightStatus = WeightStatusNew.Load;
                    }
                    else if (netweight > 0)
                    {
                        if (isStable > 0) //稳定
                        {
                            weightStatus = WeightStatusNew.Stable;
                        }
                        else
                        {
                            weightStatus = WeightStatusNew.Weighting;
                        }
                    }
                    else
                    {
                        weightStatus = WeightStatusNew.UnWeight;
                    }
                }
                // The tare is split the same way but always written without a sign, e.g. 500 gives
                // "0.500".
                weightBit = tareWeightValue / 1000;
                if (weightBit < 0)
                {
                    weightBit = 0 - weightBit;
                }

                weightValue = tareWeightValue % 1000;
                if (weightValue < 0)
                {
                    weightValue = 0 - weightValue;
                }

                ten = weightValue / 100;
                ge = weightValue % 100;
                ge = ge / 10;
                liang = weightValue % 10;
                tareWeight = (string.Format("{0}{1}.{2}{3}{4}", "", weightBit, ten, ge, liang)).GetDecimal();
            }
            catch (Exception e)
            {
                // Errors are logged, and the partial result is still returned rather than an Error
                // result.
                _logger.Error(e, "容大PC秤数据处理异常");
            }
            return new ScaleWeightData { Status = weightStatus, NetWeight = netweight, TWeight = tareWeight };
        }

        private int ParseScaleData(byte[] rawData,
            out int netWeight,
            out int tareWeight,
            out int isStable,
            out int atZero,
            out int atTare)
        {
            // 初始化输出
            netWeight = 0;
            tareWeight = 0;
            isStable = 0;
            atZero = 0;
            atTare = 0;

            try
            {
                // 1. 检查数据完整性
                if (rawData == null || rawData.Length < 19)
                {
                    // Returning 0 here becomes state 0, which the caller treats as an Error
                    // reading.
                    return 0;
                }

                // 2. 检查STX和ETX
                if (rawData[0] != 0x02 || rawData[18] != 0x0D)
                {
                    return 0;
                }

                // 3. 校验和计算
                int checkSum = 0;
                // The checksum is the low byte of the sum of bytes 1 to 8, compared with byte 10,
                // so a sum of 0x1A3 must match 0xA3.
                for (int i = 1; i <= 8; i++)
                {
                    checkSum += rawData[i];
                }
                checkSum &= 0xFF;

                // 检查校验
                if (checkSum != rawData[10])
                {
                    return 0;
                }

                // 4. 解析符号
                int sign = (rawData[1] == 0x2D) ? -1 : 1;

                // 5. 解析净重
                int digits = (rawData[2] - '0') * 10000 +
                             (rawData[3] - '0') * 1000 +
                             (rawData[4] - '0') * 100 +
                             (rawData[5] - '0') * 10 +
                             (rawData[6] - '0');

                // Byte 1 equal to '-' makes the value negative. Bytes 2 to 6 are ASCII digits,
                // most significant first, so "01250" gives 1250.
                netWeight = digits * sign;

                // 检查是否超载
                if (Math.Abs(netWeight) > 15000)
                {
                    // Returning here skips the status and tare bytes, so both stay 0 for an
                    // over-range frame.
                    return 3; //超量程
                }

                // 6. 解析状态
                byte status = rawData[8];
                // Bit 0x10 of byte 8 marks a stable reading and bit 0x08 a zero reading.
                isStable = ((status & 0x10) != 0) ? 1 : 0;
                atZero = ((status & 0x08) != 0) ? 1 : 0;

                // 7. 解析皮重
                if (rawData[12] == 0x54) // 'T'
                {
                    // 解析皮重数字部分（5位数字）
                    int tareDigits = (rawData[13] - '0') * 10000 +
                                    (rawData[14] - '0') * 1000 +
                                    (rawData[15] - '0') * 100 +
                                    (rawData[16] - '0') * 10 +
                                    (rawData[17] - '0');
                    // The tare is taken only when byte 12 is 'T'; its five digits are read like
                    // the net weight but are never negative.
                    tareWeight = tareDigits;
                    atTare = (tareDigits != 0) ? 1 : 0;
                }
                else
                {
                    // 没有皮重或不处理
                    tareWeight = 0;
                    atTare = 0;
                }

                return 1;
            }
            catch (Exception ex)
            {
                _logger.Error(ex, "容大E1解析数据失败: " + ex.Message);
                return 0;
            }
        }

        private byte[] ExtractFirstCompleteMessage(byte[] rawData)
        {
            int index = 0;

            // Every start position that leaves room for 19 bytes is tried; input shorter than 19
            // bytes returns null at once.
            while (index <= rawData.Length - 19)
            {
                // 寻找起点 0x02
                if (rawData[index] == 0x02)
                {
                    // 检查报文长度是否合理
                    if (index + 18 >= rawData.Length) break;

                    // 检查结尾是否为 0x0D
                    if (rawData[index + 18] != 0x0D)
                    {
                        // A candidate whose byte 18 is not 0x0D, or whose checksum fails, is
                        // skipped one byte at a time, so a stray 0x02 inside data does not stop
                        // the search.
                        index++;
                        continue;
                    }

                    // 验证校验和
                    int sum = 0;
                    for (int i = 1; i <= 8; i++)
                    {
                        sum += rawData[index + i];
                    }
                    byte checksum = (byte)(sum & 0xFF);

                    if (checksum != rawData[index + 10])
                    {
                        index++;
                        continue;
                    }

                    // 提取完整19字节报文
                    byte[] message = new byte[19];
                    // The copy lets the caller read the frame starting at index 0.
                    Array.Copy(rawData, index, message, 0, 19);
                    return message;
                }
                else
                {
                    index++;
                }
            }

            return null; // 没有找到完整报文
        }

        protected override Task SendGetWeightCmd()
        {
            //采用订阅式通信
            return Task.FromResult(0);
        }

        public override void Zero()
        {
            // Tare uses the same 0x02 ... 0x03 0x0D framing with 'T' (0x54) in place of 'Z'
            // (0x5A).
            byte[] zeroCmd = new byte[] { 0x02, 0x5A, 0x03, 0x0D };
            ExecuteCmdIfConnected(zeroCmd);
        }

        public override void Tare()
        {
            byte[] tareCmd = new byte[] { 0x02, 0x54, 0x03, 0x0D };
            ExecuteCmdIfConnected(tareCmd);
        }
    }
}
