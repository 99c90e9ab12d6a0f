/*
 * Decodes readings that a CAS216 scale pushes over a serial channel, without polling it. Init
 * subscribes OnChannelDataReceived to the channel's DataReceived event and Close removes it after
 * the base close. Each received block goes through ResolveWeightData and, unless it decodes as
 * Error, is raised through RaiseWeightEvent. SendGetWeightCmd sends nothing, zero and tare throw,
 * and the cash drawer call only logs a warning.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using HardwareDevice.Common.Exceptions;
using Printer.HardwareDevice.Device.Channel;
using HardwareDevice.EleScale.DataTransfer;
using HardwareDevice.Enums;
using Printer.HardwareDevice.Paramter;
using Printer.HardwareDevice.Paramter.Connect;
using NLog;

namespace HardwareDevice.EleScale.Contract
{
    // <summary>
    ///     CAS216电子秤
    /// </summary>
    internal class Cas216Scale : AbstractScaleProcessor
    {
        /// <summary>
        /// Minimum block length accepted, although only the first ten bytes are decoded.
        /// </summary>
        private const int ItemLength = 12;
        private static readonly Logger _logger = LogManager.GetCurrentClassLogger();

        /// <inheritdoc />
        public Cas216Scale(SerialPortChannel serialPortChannel) : base(serialPortChannel)
        {
        }

        /// <inheritdoc />
        public override void OpenCashBox()
        {
            _logger.Warn("Cas不支持开钱箱");
        }

        /// <inheritdoc />
        public override void Close()
        {
            base.Close();
            _channel.DataReceived -= OnChannelDataReceived;
        }

        /// <inheritdoc />
        protected override Task Init(SerialPortConnect config)
        {
            _channel.DataReceived += OnChannelDataReceived;
            // Completes at once; the event subscription is the only setup and must be in place
            // before readings can arrive.
            return Task.FromResult(0);
        }

        private void OnChannelDataReceived(object sender, DeviceDataReceivedEventArgs e)
        {
            var weight = ResolveWeightData(e.Data);
            // Readings whose status is Error are dropped rather than raised.
            if (weight.Status == WeightStatusNew.Error)
                return;
            RaiseWeightEvent(weight);
        }

        /// <inheritdoc />
        public override ScaleWeightData ResolveWeightData(byte[] bytes)
        {
            try
            {
                if (bytes == null || !bytes.Any() || bytes.Length < ItemLength)
                {
                    _logger.Trace($"读取到的重量数据长度小于{ItemLength}，不符合要求无法解析");
                    return ScaleResult.Error;
                }

                #region 计算part

                // Bytes 0 to 7 hold the signed weight text and bytes 8 to 9 the unit, both read as
                // ASCII; spaces are stripped from the weight before parsing.
                var partOne = System.Text.Encoding.ASCII.GetString(bytes.Take(8).ToArray());
                var partUnit = System.Text.Encoding.ASCII.GetString(bytes.Skip(8).Take(2).ToArray()).Trim();
                #endregion

                #region 解析重量和单位

                if (!decimal.TryParse(partOne.Replace(" ", ""), out var weight))
                {
                    return ScaleResult.Error;
                }

                // Only a gram unit is converted; any other unit is taken as kilograms. Example: '
                // 1250.0' with 'g' gives 1250.0 / 1000 = 1.250.
                if (partUnit == "g")
                {
                    weight = decimal.Round(weight / 1000, 3);
                }

                WeightStatusNew status;
                if (weight == decimal.Zero)
                {
                    status = WeightStatusNew.UnWeight; //"没有称到重量";
                }
                else if (weight < decimal.Zero)
                {
                    status = WeightStatusNew.NegativeWeight; //"称出负重";
                }
                else
                {
                    // This frame carries no stability flag, so any positive weight is reported as
                    // Stable.
                    status = WeightStatusNew.Stable; //"秤已经稳定的称出了重量";
                }

                return new ScaleWeightData()
                {
                    NetWeight = Math.Round(weight, 3),
                    Status = status
                };
                #endregion
            }
            catch (Exception e)
            {
                // The raw block is logged as hyphen-separated hex; a weight that does not parse
                // returns Error above without reaching here.
                var dataString = bytes is null ? "null" : BitConverter.ToString(bytes);
                _logger.Error(e, "CAS216 接收秤体数据转换异常，原始数据: " + dataString);
                return ScaleResult.Error;
            }
        }

        /// <inheritdoc />
        public override void Zero()
        {
            // Callers must be ready for an exception, as this model supports neither zeroing nor
            // tare.
            throw new HardWareException("不支持清零");
        }

        /// <inheritdoc />
        public override void Tare()
        {
            throw new HardWareException("不支持去皮");
        }

        /// <inheritdoc />
        protected override Task SendGetWeightCmd()
        {
            return Task.FromResult(0);
        }
    }
}
