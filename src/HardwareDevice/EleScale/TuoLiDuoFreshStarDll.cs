/*
 * Declares the StdCall entry points of the FreshStar scale library. The tare and read calls write
 * into caller-owned byte arrays, so the reading buffer must be allocated with at least the 32
 * bytes the read function fills.
 */
using System.Runtime.InteropServices;

namespace HardwareDevice.EleScale
{
    /// <summary>
    /// 托利多FreshStar，置零/去皮成功返回0xF0
    /// </summary>
    public class TuoLiDuoFreshStarDll
    {
        private const string dllname = @"dll/TuoLiDuoFreshStar/FreshStar.dll";

        [DllImport(dllname, CallingConvention = CallingConvention.StdCall)]
        public static extern int send_zero_stdcall();

        [DllImport(dllname, CallingConvention = CallingConvention.StdCall)]
        public static extern int clear_tare_stdcall(byte[] msg);

        /// <summary>
        /// 读重量数据到32字节缓冲区
        /// </summary>
        [DllImport(dllname, CallingConvention = CallingConvention.StdCall)]
        public static extern int read_standard_stdcall(byte[] data);
    }
}
