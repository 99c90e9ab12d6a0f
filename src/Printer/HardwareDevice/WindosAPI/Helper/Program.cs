/*
 * Holds enumeration state and string helpers for USB device handling. DeviceEnumeratorInfo keeps
 * the caller's flags and window handle, decodes the flags into properties, and collects each
 * device it is handed. DeviceSelectionHelper turns pinned byte buffers into strings and defines
 * the registry root handles. It removes a device by enumerating with a removal-info object, then
 * updates the driver when anything was removed.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using Printer.WindosAPI.Enums;
using Printer.HardwareDevice.WindosAPI.USB;
using Printer.HardwareDevice.WindosAPI.USB.Helper;
using Printer.HardwareDevice.WindosAPI.USB.RemoveDeviceForm;
using Printer.HardwareDevice.WindosAPI.USB.SetupApi;

namespace Printer.HardwareDevice.WindosAPI.Helper
{
    public class DeviceEnumeratorInfo
    {
        #region -----DeviceEnumeratorInfo-----
        private readonly nint mHwnd;
        private readonly DEIFlags mFlags;
        protected readonly List<Model.DeviceItem> deviceList = new();
        public DeviceEnumeratorInfo(DEIFlags flags, nint hwnd)
        { mHwnd = hwnd; mFlags = flags; }
        public nint Hwnd
        { get { return mHwnd; } }
        public bool DriverlessOnly
        { get { return (mFlags & DEIFlags.Driverless) == DEIFlags.Driverless; } }
        /// <summary>
        /// Keeps only the low 8 bits of the flags, so a flags value of 0x0312 yields 0x12.
        /// </summary>
        public DICFG DICFGFlags
        { get { return (DICFG)((int)mFlags & 0xFF); } }
        /// <summary>
        /// True when none of the IncludeWindowsServices bits is set in the flags.
        /// </summary>
        public bool SkipWindowsServices
        { get { return (mFlags & DEIFlags.IncludeWindowsServices) == 0; } }
        public List<Printer.HardwareDevice.Model.DeviceItem> DeviceList
        {
            get { return deviceList; }
        }
        /// <summary>
        /// The base version appends every item it receives and always returns true.
        /// </summary>
        public virtual bool DeviceFound(Model.DeviceItem item, nint pDeviceInfoSet, ref SP_DEVINFO_DATA DeviceInfoData)
        {
            deviceList.Add(item);
            return true;
        }
        #endregion -----DeviceEnumeratorInfo-----
    }

    internal static partial class DeviceSelectionHelper
    {
        private static readonly string[] mSkipServiceNames =
            {
                    "usbhub",
                    "usbccgp"
                    };
        #region -----Register-----
        /// <summary>
        /// The unchecked cast makes 0x80000000 a negative int, so the pointer is sign-extended in
        /// 64-bit processes, matching the predefined root-key handles the Win32 registry functions
        /// take.
        /// </summary>
        internal static readonly nint HKEY_CLASSES_ROOT = new IntPtr(unchecked((int)0x80000000));
        internal static readonly nint HKEY_CURRENT_USER = new IntPtr(unchecked((int)0x80000001));
        internal static readonly nint HKEY_LOCAL_MACHINE = new IntPtr(unchecked((int)0x80000002));
        internal static readonly nint HKEY_USERS = new IntPtr(unchecked((int)0x80000003));
        internal static readonly nint HKEY_PERFORMANCE_DATA = new IntPtr(unchecked((int)0x80000004));
        internal static readonly nint HKEY_CURRENT_CONFIG = new IntPtr(unchecked((int)0x80000005));
        internal static readonly nint HKEY_DYN_DATA = new IntPtr(unchecked((int)0x80000006));
        #endregion -----Register-----

        internal static string GetAsAutoString(byte[] buffer)
        {
            // Pins the buffer so the garbage collector cannot move it while the string is read;
            // the read stops at the first NUL character.
            GCHandle pinnedByteArray = GCHandle.Alloc(buffer, GCHandleType.Pinned);
            string result = Marshal.PtrToStringAuto(pinnedByteArray.AddrOfPinnedObject());
            if (result == null)
            {
                result = string.Empty;
            }

            pinnedByteArray.Free();
            return result;
        }
        internal static string GetAsAutoString(byte[] buffer, int len)
        {
            GCHandle pinnedByteArray = GCHandle.Alloc(buffer, GCHandleType.Pinned);
            // Reads exactly len characters, not bytes, and does not stop at an embedded NUL.
            string result = Marshal.PtrToStringAuto(pinnedByteArray.AddrOfPinnedObject(), len);
            if (result == null)
            {
                result = string.Empty;
            }

            pinnedByteArray.Free();
            return result;
        }
        internal static string[] GetAsAutoStringArray(byte[] buffer, int len)
        {
            // Splits a NUL-separated list and drops empty entries, so a, NUL, b, NUL, NUL gives
            // just a and b.
            return GetAsAutoString(buffer, len).Split(new[] { '\0' }, StringSplitOptions.RemoveEmptyEntries);
        }
        #region dirver api
        public static bool RemoveDevice(RemoveDeviceOptions removeDeviceOptions, nint hWnwd, DEIFlags flags)
        {
            DeviceRemoveInfo rmInfo = new(removeDeviceOptions, flags, hWnwd);
            EnumerateDevices(rmInfo);
            // The driver update runs only when at least one device was removed. It uses the
            // instance ID cut to two segments, so USB\VID_0483&PID_5720\0001 becomes
            // USB\VID_0483&PID_5720.
            if (rmInfo.Removed > 0)
            {
                Wdi.UpdateDriver(removeDeviceOptions.DeviceItem.BuildInfHardwareID());
            }
            return rmInfo.Removed > 0;
        }

        #endregion dirver api
    }
}
