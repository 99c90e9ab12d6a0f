/*
 * Declares the StdCall functions of the etsa library. etsa_init_normal opens the scale by port
 * name and etsa_exit closes it. A reading is one packed 32-bit value: the flag is value >> 24 and
 * the grams are value & 0xFFFFFF, so 0x01002710 means flag 1 and 10000 g.
 */
using System.Runtime.InteropServices;

namespace HardwareDevice.ImportDll
{
    /// <summary>
    /// 易衡ETSA电子秤，返回非负数为成功
    /// </summary>
    public class YHETSADll
    {
        private const string dllname = @"dll/YiHeng/etsa.dll";

        [DllImport(dllname, CallingConvention = CallingConvention.StdCall)]
        public static extern int etsa_init_normal(string portName);

        [DllImport(dllname, CallingConvention = CallingConvention.StdCall)]
        public static extern int etsa_exit();

        [DllImport(dllname, CallingConvention = CallingConvention.StdCall)]
        public static extern int etsa_zero();

        [DllImport(dllname, CallingConvention = CallingConvention.StdCall)]
        public static extern int etsa_tare();

        /// <summary>
        /// 高8位为状态标志，低24位为重量（克）
        /// </summary>
        [DllImport(dllname, CallingConvention = CallingConvention.StdCall)]
        public static extern uint etsa_get_flag_and_weight();
    }
}
