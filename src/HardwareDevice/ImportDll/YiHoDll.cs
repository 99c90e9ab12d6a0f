/*
 * Declares the YiHoScale library's StdCall functions; the port is given as a number plus a baud
 * rate. GetStringWeight and GetTareValue return pointers to native ANSI strings, not managed
 * strings, so callers must copy the text, for instance with Marshal.PtrToStringAnsi, before using
 * it. IsStable, Zero and Tare return plain integers.
 */
using System;
using System.Runtime.InteropServices;

namespace HardwareDevice.ImportDll
{
    /// <summary>
    /// 壹鸿电子秤，返回1为成功
    /// </summary>
    public class YiHoDll
    {
        private const string dllname = @"dll/YiHo/YiHoScale.dll";

        [DllImport(dllname, CallingConvention = CallingConvention.StdCall)]
        public static extern int OpenScale(int com, int baudRate);

        [DllImport(dllname, CallingConvention = CallingConvention.StdCall)]
        public static extern int CloseScale();

        /// <summary>
        /// 重量字符串（ANSI）
        /// </summary>
        [DllImport(dllname, CallingConvention = CallingConvention.StdCall)]
        public static extern IntPtr GetStringWeight();

        /// <summary>
        /// 皮重字符串（ANSI）
        /// </summary>
        [DllImport(dllname, CallingConvention = CallingConvention.StdCall)]
        public static extern IntPtr GetTareValue();

        [DllImport(dllname, CallingConvention = CallingConvention.StdCall)]
        public static extern int IsStable();

        [DllImport(dllname, CallingConvention = CallingConvention.StdCall)]
        public static extern int Zero();

        [DllImport(dllname, CallingConvention = CallingConvention.StdCall)]
        public static extern int Tare();
    }
}
