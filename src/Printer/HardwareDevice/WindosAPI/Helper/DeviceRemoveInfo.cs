/*
 * Enumeration callback that asks SetupAPI to remove each found device whose instance ID matches
 * the one in the options, counting only successful removals.
 */
using Printer.HardwareDevice.Model;
using Printer.HardwareDevice.WindosAPI.USB.Helper;
using Printer.HardwareDevice.WindosAPI.USB.SetupApi;
using Printer.WindosAPI.Enums;

namespace Printer.HardwareDevice.WindosAPI.Helper
{
    /// <summary>
    /// 枚举时移除与选项中设备实例ID相同的设备
    /// </summary>
    public class DeviceRemoveInfo : DeviceEnumeratorInfo
    {
        private readonly RemoveDeviceOptions _options;

        public DeviceRemoveInfo(RemoveDeviceOptions options, DEIFlags flags, nint hwnd) : base(flags, hwnd)
        {
            _options = options;
        }

        /// <summary>
        /// 已移除的设备数
        /// </summary>
        public int Removed { get; private set; }

        public override bool DeviceFound(DeviceItem item, nint pDeviceInfoSet, ref SP_DEVINFO_DATA DeviceInfoData)
        {
            // Because of the &&, SetupDiRemoveDevice runs only on a match. With null options or a
            // null item, the comparison is against null and matches only an item whose ID is also
            // null.
            if (item.mInstanceId == _options?.DeviceItem?.mInstanceId && SetupApiMethods.SetupDiRemoveDevice(pDeviceInfoSet, ref DeviceInfoData))
            {
                Removed++;
            }
            // Returning true keeps the enumeration going, so every matching device is removed, not
            // just the first.
            return true;
        }
    }
}
