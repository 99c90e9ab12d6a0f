using System.Collections.Generic;

namespace Printer.HardwareDevice.Model
{
    /// <summary>
    /// 枚举到的USB设备
    /// </summary>
    public class DeviceItem
    {
        /// <summary>
        /// 设备实例ID，如 USB\VID_0483&amp;PID_5720\0001
        /// </summary>
        public string mInstanceId;

        /// <summary>
        /// 由实例ID得到的符号链接，如 \\?\USB#VID_0483&amp;PID_5720#0001
        /// </summary>
        public string mSymbolicLink;

        /// <summary>
        /// 设备的打印接口路径（可用于打开设备）
        /// </summary>
        public List<string> mLstSymbolicLink = new List<string>();

        /// <summary>
        /// 硬件ID，如 USB\VID_0483&amp;PID_5720
        /// </summary>
        public string BuildInfHardwareID()
        {
            var parts = mInstanceId?.Split('\\');
            return parts == null || parts.Length < 2 ? mInstanceId : parts[0] + "\\" + parts[1];
        }
    }
}
