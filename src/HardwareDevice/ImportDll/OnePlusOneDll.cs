/*
 * Declares the OPOScale library's StdCall functions. OPO_Open takes the port and baud rate joined
 * into one string, and OPO_Close releases the scale. Zero, tare, unit selection and result reading
 * return integer codes. OPO_GetResult writes its text into a StringBuilder whose capacity the
 * caller sets.
 */
using System.Runtime.InteropServices;
using System.Text;

namespace HardwareDevice.ImportDll
{
    /// <summary>
    /// 壹佳一电子秤，返回0为失败
    /// </summary>
    public class OnePlusOneDll
    {
        private const string dllname = @"dll/OnePlusOne/OPOScale.dll";

        /// <summary>
        /// 端口格式 "COM3:9600"
        /// </summary>
        [DllImport(dllname, CallingConvention = CallingConvention.StdCall)]
        public static extern int OPO_Open(string port);

        [DllImport(dllname, CallingConvention = CallingConvention.StdCall)]
        public static extern int OPO_Close();

        [DllImport(dllname, CallingConvention = CallingConvention.StdCall)]
        public static extern int OPO_Zero();

        [DllImport(dllname, CallingConvention = CallingConvention.StdCall)]
        public static extern int OPO_Tare();

        /// <summary>
        /// 0=千克
        /// </summary>
        [DllImport(dllname, CallingConvention = CallingConvention.StdCall)]
        public static extern int OPO_SetUnit(int unit);

        [DllImport(dllname, CallingConvention = CallingConvention.StdCall)]
        public static extern int OPO_GetResult(StringBuilder result);
    }
}
