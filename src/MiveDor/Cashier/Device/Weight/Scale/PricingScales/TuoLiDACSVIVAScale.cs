/*
 * Adds no behaviour of its own: all reading goes through AbstractScaleProcessor with the serial
 * channel passed here.
 */
using HardwareDevice.EleScale;
using Printer.HardwareDevice.Device.Channel;

namespace MiveDor.Cashier.Device.Weight.Scale.PricingScales
{
    /// <summary>
    /// 托利多VIVA计价秤，使用基类的串口取重流程
    /// </summary>
    public class TuoLiDACSVIVAScale : AbstractScaleProcessor
    {
        public TuoLiDACSVIVAScale(SerialPortChannel serialPortChannel) : base(serialPortChannel)
        {
        }
    }
}
