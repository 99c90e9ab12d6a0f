/*
 * Declares kernel32 and user32 calls for setting the local clock, turning WOW64 file-system
 * redirection off and back on, finding a window's parent and locking the workstation. Because
 * SetLastError is set, the failure code can be read through Marshal.GetLastWin32Error.
 */
using System;
using System.Runtime.InteropServices;

namespace Cashier.Infrastructure.Helper
{
    /// <summary>
    /// Win32 API 调用
    /// </summary>
    public static class Win32Func
    {
        /// <summary>
        /// SYSTEMTIME，字段顺序与Win32一致
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        public struct SystemTime
        {
            public ushort year;
            public ushort month;
            public ushort dayOfWeek;
            public ushort day;
            public ushort hour;
            public ushort minute;
            public ushort second;
            public ushort milliseconds;
        }

        [DllImport("kernel32.dll", SetLastError = true)]
        public static extern bool SetLocalTime(ref SystemTime systemTime);

        /// <summary>
        /// Pass the value returned through oldValue to Wow64RevertWow64FsRedirection on the same
        /// thread to restore redirection.
        /// </summary>
        [DllImport("kernel32.dll", SetLastError = true)]
        public static extern bool Wow64DisableWow64FsRedirection(ref IntPtr oldValue);

        [DllImport("kernel32.dll", SetLastError = true)]
        public static extern bool Wow64RevertWow64FsRedirection(IntPtr oldValue);

        [DllImport("user32.dll")]
        public static extern IntPtr GetParent(IntPtr hWnd);

        [DllImport("user32.dll", SetLastError = true)]
        public static extern bool LockWorkStation();
    }
}
