/*
 * Polls a scale by sending one command byte and decodes its ASCII reply into a signed kilogram
 * weight with a stability status. ResolveWeightData reads the status letter at character 1 and a
 * six-character weight at characters 2 to 7, taking the sign from a plus or minus anywhere in the
 * text. Tare sends a fixed five-byte sequence through ExecuteCmdIfConnected, Zero throws and
 * OpenCashBox only logs.
 */
using System;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using Printer.HardwareDevice.Device.Channel;
using HardwareDevice.Common.Exceptions;
using HardwareDevice.Enums;
using HardwareDevice.Extens;
using HardwareDevice.EleScale.DataTransfer;
using NLog;

namespace HardwareDevice.EleScale.Contract
{
    /// <summary>
    ///     顶好电子秤
    /// </summary>
    public class DingHaoScale : AbstractScaleProcessor
    {
        private static readonly Logger _logger = LogManager.GetLogger("hardware");
        private static readonly Byte[] GetWeightCommand = { 0x50 };

        public DingHaoScale(SerialPortChannel serialPortChannel) : base(serialPortChannel)
        {
        }

        /// <inheritdoc />
        public override void Zero()
        {
            throw new HardWareException("不支持清零");
        }

        /// <inheritdoc />
        public override void OpenCashBox()
        {
            _logger.Info("不支持开钱箱");
        }

        /// <inheritdoc />
        public override void Tare()
        {
            const Byte TAR = 0x09;
            ExecuteCmdIfConnected(new byte[]{ (byte)'#', (byte)'"', (byte)'K', (byte)'>', TAR });
        }

        /// <inheritdoc />
        protected override async Task SendGetWeightCmd()
        {
            await _channel.SendAsync(GetWeightCommand);
            if (_logger.IsTraceEnabled)
                _logger.Trace("向秤发送命令(hex)：" + GetWeightCommand.ToHexString(true));
        }

        /// <inheritdoc />
        public override ScaleWeightData ResolveWeightData(byte[] weightDataBytes)
        {
            if (weightDataBytes == null || !weightDataBytes.Any())
            {
                if (_logger.IsTraceEnabled)
                    _logger.Trace($"未读取任何重量数据");
                return ScaleResult.Error;
            }

            var weightData = System.Text.Encoding.ASCII.GetString(weightDataBytes);
            try
            {
                // Weighting is only a starting value; the switch below overwrites it on every path
                // that returns this object.
                ScaleWeightData data = new ScaleWeightData { Status = WeightStatusNew.Weighting };
                // A reply with neither sign is rejected as Error before any field is read.
                if (weightData.Contains("+") || weightData.Contains("-"))
                {
                    decimal weightValue;
                    // The plus test runs first, so text containing both signs is read as positive.
                    // Example: a reply containing '+' whose characters 1 to 7 are 'S01.500' gives
                    // Stable and 1.500.
                    if (weightData.Contains("+"))
                    {
                        // A reply shorter than eight characters or with non-numeric weight text
                        // throws here, and the catch turns it into Error.
                        weightValue = decimal.Parse(weightData.Substring(2, 6));
                    }
                    else
                    {
                        weightValue = decimal.Parse(weightData.Substring(2, 6)) * -1;
                    }
                    // The frame already gives kilograms, as the other scales return. Example: "00.125" is 0.125 kg.
                    data.NetWeight = weightValue;

                    switch (weightData.Substring(1, 1).ToUpper())
                    {
                        case "U":
                            data.Status = WeightStatusNew.Weighting; //"秤不稳定，称量值变化中";
                            break;
                        case "S":
                            data.Status = WeightStatusNew.Stable; //"秤已经稳定的称出了重量";
                            break;
                        // This scale reports overload with 'O', not the 'F' other scales use.
                        case "O":
                            data.Status = WeightStatusNew.OverLoad; //"称重量超过最大称量值";
                            break;
                        default:
                            data.Status = WeightStatusNew.Error; //"错误";
                            break;
                    }
                }
                else
                {
                    return ScaleResult.Error;
                }

                return data;
            }
            catch (Exception e)
            {
                _logger.Error(e, "解析秤数据时出错，原始数据: " + weightData);
                return ScaleResult.Error;
            }
        }
    }
}
