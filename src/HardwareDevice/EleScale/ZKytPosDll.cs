/*
 * Declares the ZKyt scale library, whose functions all use StdCall. OpenADCom_stdcall takes a
 * numeric port and baud rate and reports success as a bool, and CloseADCom_stdcall releases the
 * port. Zero and tare return integer codes. Tare messages and readings are written into
 * caller-supplied StringBuilder buffers, so their capacity must hold the returned text.
 */
using System.Runtime.InteropServices;
using System.Text;

namespace HardwareDevice.EleScale
{
    /// <summary>
    /// 中科英泰电子秤，返回240为成功
    /// </summary>
    public class ZKytPosDll
    {
        private const string dllname = @"dll/ZKyt/ZKytPos.dll";

        [DllImport(dllname, CallingConvention = CallingConvention.StdCall)]
        public static extern bool OpenADCom_stdcall(uint com, uint baudRate);

        [DllImport(dllname, CallingConvention = CallingConvention.StdCall)]
        public static extern void CloseADCom_stdcall();

        [DllImport(dllname, CallingConvention = CallingConvention.StdCall)]
        public static extern int send_zero_stdcall();

        [DllImport(dllname, CallingConvention = CallingConvention.StdCall)]
        public static extern int send_tare_stdcall(StringBuilder msg);

        [DllImport(dllname, CallingConvention = CallingConvention.StdCall)]
        public static extern void OpenCashDrawerEx_stdcall();

        [DllImport(dllname, CallingConvention = CallingConvention.StdCall)]
        public static extern int read_standard_stdcall(StringBuilder data);
    }
}
