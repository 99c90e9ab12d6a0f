/*
 * Declares a scale processor that adds nothing of its own, so all its behaviour is inherited from
 * AbstractScaleProcessor.
 */
using Printer.HardwareDevice.Device.Channel;
using NLog;

namespace HardwareDevice.EleScale.Contract
{
    public class DingJ_PBX : AbstractScaleProcessor
    {
        private static readonly Logger _logger = LogManager.GetLogger("hardware");

        /// <inheritdoc />
        public DingJ_PBX(SerialPortChannel serialPortChannel) : base(serialPortChannel)
        {
        }
    }
}
