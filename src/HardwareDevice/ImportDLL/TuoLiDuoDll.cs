/*
 * Declares the TLDScale library's native functions. The zero, tare, base-info and cash-drawer
 * calls use the default calling convention, while read_standard_stdcall uses StdCall and fills a
 * caller-owned byte array. Tare and base info come back as text in StringBuilder buffers.
 */
using System.Runtime.InteropServices;
using System.Text;

namespace HardwareDevice.ImportDLL
{
    /// <summary>
    /// 托利多 ACS-SY(VIVA) 计价秤，返回240为成功
    /// </summary>
    public class TuoLiDuoDll
    {
        private const string dllname = @"dll/TuoLiDuo/TLDScale.dll";

        [DllImport(dllname)]
        public static extern int send_zero();

        [DllImport(dllname)]
        public static extern int clear_tare(StringBuilder msg);

        [DllImport(dllname)]
        public static extern int read_baseinfo(StringBuilder baseInfo);

        [DllImport(dllname)]
        public static extern int OpenCashDrawerEx();

        [DllImport(dllname, CallingConvention = CallingConvention.StdCall)]
        public static extern int read_standard_stdcall(byte[] data);
    }
}
