/*
 * Declares native entry points of the LongFei scale library in the dll/LongFei folder. Only
 * read_standard_stdcall specifies StdCall; the other three use the platform default calling
 * convention.
 */
using System.Runtime.InteropServices;
using System.Text;

namespace HardwareDevice.EleScale
{
    /// <summary>
    /// 龙飞电子秤，清零返回1为成功，其他返回240为成功
    /// </summary>
    public class LongFei_Dll
    {
        private const string dllname = @"dll/LongFei/LongFei.dll";

        [DllImport(dllname)]
        public static extern int send_zero();

        [DllImport(dllname)]
        public static extern int clear_tare(StringBuilder msg);

        [DllImport(dllname)]
        public static extern int OpenCashDrawerEx();

        [DllImport(dllname, CallingConvention = CallingConvention.StdCall)]
        public static extern int read_standard_stdcall(StringBuilder data);
    }
}
