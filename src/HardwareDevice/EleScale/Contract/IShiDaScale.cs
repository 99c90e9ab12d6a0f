using Printer.HardwareDevice.Device.Channel;

namespace HardwareDevice.EleScale.Contract
{
    /// <summary>
    /// 天津伊士达F120电子秤
    /// </summary>
    public class IShiDaScale : QiHuaScale
    {

        /// <inheritdoc />
        public IShiDaScale(SerialPortChannel serialPortChannel) : base(serialPortChannel)
        {
        }
    }
}
