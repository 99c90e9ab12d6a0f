using Printer.HardwareDevice.Model;

namespace Printer.HardwareDevice.WindosAPI.USB.Helper
{
    /// <summary>
    /// 移除设备参数
    /// </summary>
    public class RemoveDeviceOptions
    {
        /// <summary>
        /// 需要移除的设备
        /// </summary>
        public DeviceItem DeviceItem { get; set; }
    }
}
