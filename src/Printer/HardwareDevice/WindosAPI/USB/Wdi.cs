using NLog;
using Printer.HardwareDevice.WindosAPI.USB.SetupApi;

namespace Printer.HardwareDevice.WindosAPI.USB
{
    /// <summary>
    /// 驱动安装
    /// </summary>
    public static class Wdi
    {
        private static readonly Logger _logger = LogManager.GetLogger("hardware");

        /// <summary>
        /// 重新扫描硬件，让系统为该硬件ID重新安装驱动
        /// </summary>
        public static bool UpdateDriver(string hardwareId)
        {
            var result = SetupApiMethods.CM_Locate_DevNode(out int root, null, 0) == SetupApiMethods.CR_SUCCESS
                && SetupApiMethods.CM_Reenumerate_DevNode(root, 0) == SetupApiMethods.CR_SUCCESS;
            _logger.Info($"重新安装驱动[{hardwareId}]：{result}");
            return result;
        }
    }
}
