/*
 * Walks the USB devices known to SetupAPI and builds a DeviceItem for each one that passes the
 * enumerator's filters. Each item goes to the enumerator's DeviceFound callback together with the
 * device set and its entry. For each item, a second SetupAPI query scoped to that instance ID
 * collects its USB print interface paths. Every device-info set opened here is destroyed in a
 * finally block.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;
using Printer.HardwareDevice.Model;
using Printer.HardwareDevice.WindosAPI.USB.SetupApi;

namespace Printer.HardwareDevice.WindosAPI.Helper
{
    internal static partial class DeviceSelectionHelper
    {
        /// <summary>
        /// GUID_DEVINTERFACE_USBPRINT
        /// </summary>
        private static Guid s_usbPrintInterface = new Guid("28d78fad-5a12-11d1-ae5b-0000f803a8c2");

        /// <summary>
        /// 枚举USB设备，逐个交给 DeviceFound，DeviceFound 返回false时停止
        /// </summary>
        internal static void EnumerateDevices(DeviceEnumeratorInfo deviceEnumeratorInfo)
        {
            // A null class GUID with the enumerator "USB" selects devices by enumerator. Whether
            // only present devices are included depends on the caller's DICFGFlags.
            var devInfoSet = SetupApiMethods.SetupDiGetClassDevs(IntPtr.Zero, "USB", deviceEnumeratorInfo.Hwnd, deviceEnumeratorInfo.DICFGFlags);
            // Failure comes back as INVALID_HANDLE_VALUE (-1). Zero is checked too, and either one
            // means DeviceFound is never called.
            if (devInfoSet == IntPtr.Zero || devInfoSet == new IntPtr(-1))
            {
                return;
            }
            try
            {
                // cbSize must hold the struct size before the first call, and the same struct is
                // reused for every index.
                var data = new SP_DEVINFO_DATA { cbSize = Marshal.SizeOf<SP_DEVINFO_DATA>() };
                // The index counts up from 0 until SetupDiEnumDeviceInfo fails, which happens past
                // the last device.
                for (int i = 0; SetupApiMethods.SetupDiEnumDeviceInfo(devInfoSet, i, ref data); i++)
                {
                    var idBuffer = new StringBuilder(512);
                    // An ID longer than the 512-character buffer makes the call fail, and that
                    // device is skipped.
                    if (!SetupApiMethods.SetupDiGetDeviceInstanceId(devInfoSet, ref data, idBuffer, idBuffer.Capacity, out _))
                    {
                        continue;
                    }
                    var service = GetService(devInfoSet, ref data);
                    // A device whose service cannot be read gets an empty service and so counts as
                    // driverless here.
                    if (deviceEnumeratorInfo.DriverlessOnly && !string.IsNullOrEmpty(service))
                    {
                        continue;
                    }
                    // The service is matched against mSkipServiceNames ignoring case.
                    if (deviceEnumeratorInfo.SkipWindowsServices && mSkipServiceNames.Contains(service, StringComparer.OrdinalIgnoreCase))
                    {
                        continue;
                    }
                    var instanceId = idBuffer.ToString();
                    // The symbolic link is the ID with backslashes turned into '#' and a \\?\
                    // prefix, so USB\A\1 becomes \\?\USB#A#1.
                    var item = new DeviceItem
                    {
                        mInstanceId = instanceId,
                        mSymbolicLink = @"\\?\" + instanceId.Replace('\\', '#'),
                        mLstSymbolicLink = GetInterfacePaths(instanceId, deviceEnumeratorInfo.Hwnd)
                    };
                    // A false return ends the loop, and the finally block still frees the set.
                    if (!deviceEnumeratorInfo.DeviceFound(item, devInfoSet, ref data))
                    {
                        break;
                    }
                }
            }
            finally
            {
                SetupApiMethods.SetupDiDestroyDeviceInfoList(devInfoSet);
            }
        }

        /// <summary>
        /// Reads SPDRP_SERVICE into a 512-byte buffer. Any failed read, including one whose value
        /// is too long for the buffer, gives an empty string.
        /// </summary>
        private static string GetService(nint devInfoSet, ref SP_DEVINFO_DATA data)
        {
            var buffer = new byte[512];
            if (!SetupApiMethods.SetupDiGetDeviceRegistryProperty(devInfoSet, ref data, SetupApiMethods.SPDRP_SERVICE, out _, buffer, buffer.Length, out _))
            {
                return string.Empty;
            }
            return GetAsAutoString(buffer);
        }

        /// <summary>
        /// 设备的USB打印接口路径
        /// </summary>
        private static List<string> GetInterfacePaths(string instanceId, nint hwnd)
        {
            var paths = new List<string>();
            // Scoped to the instance ID and the print interface GUID, this lists only that
            // device's present print interfaces.
            var set = SetupApiMethods.SetupDiGetClassDevs(ref s_usbPrintInterface, instanceId, hwnd, DICFG.PRESENT | DICFG.DEVICEINTERFACE);
            // On failure the result is an empty list, never null.
            if (set == IntPtr.Zero || set == new IntPtr(-1))
            {
                return paths;
            }
            try
            {
                var ifData = new SetupApiMethods.SP_DEVICE_INTERFACE_DATA { cbSize = Marshal.SizeOf<SetupApiMethods.SP_DEVICE_INTERFACE_DATA>() };
                for (int i = 0; SetupApiMethods.SetupDiEnumDeviceInterfaces(set, IntPtr.Zero, ref s_usbPrintInterface, i, ref ifData); i++)
                {
                    // This first call has no buffer and only reports the size the detail needs.
                    SetupApiMethods.SetupDiGetDeviceInterfaceDetail(set, ref ifData, IntPtr.Zero, 0, out int size, IntPtr.Zero);
                    if (size <= 0)
                    {
                        continue;
                    }
                    // The buffer is freed in finally even when the second call fails.
                    var detail = Marshal.AllocHGlobal(size);
                    try
                    {
                        // cbSize of SP_DEVICE_INTERFACE_DETAIL_DATA: 8 on 64-bit, 6 on 32-bit (Unicode)
                        Marshal.WriteInt32(detail, IntPtr.Size == 8 ? 8 : 6);
                        if (SetupApiMethods.SetupDiGetDeviceInterfaceDetail(set, ref ifData, detail, size, out _, IntPtr.Zero))
                        {
                            // DevicePath starts right after the 4-byte cbSize field.
                            paths.Add(Marshal.PtrToStringAuto(detail + 4));
                        }
                    }
                    finally
                    {
                        Marshal.FreeHGlobal(detail);
                    }
                }
            }
            finally
            {
                SetupApiMethods.SetupDiDestroyDeviceInfoList(set);
            }
            return paths;
        }
    }
}
