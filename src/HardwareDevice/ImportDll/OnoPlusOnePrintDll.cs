/*
 * Declares the single StdCall cash-drawer function of the OPOPosPrinter library, which lives in
 * the same dll/OnePlusOne folder as OPOScale.
 */
using System.Runtime.InteropServices;

namespace HardwareDevice.ImportDll
{
    /// <summary>
    /// 壹佳一秤钱箱，返回0为失败
    /// </summary>
    public class OnoPlusOnePrintDll
    {
        private const string dllname = @"dll/OnePlusOne/OPOPosPrinter.dll";

        [DllImport(dllname, CallingConvention = CallingConvention.StdCall)]
        public static extern int opoPosPrinterOpenCashDrawer();
    }
}
