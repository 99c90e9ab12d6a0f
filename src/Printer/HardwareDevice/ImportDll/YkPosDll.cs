/*
 * Declares P/Invoke entry points into a native POS printer library loaded from the relative path
 * dll/YkPosdll.dll. Every call returns an int from the native side, whose meaning is defined by
 * that library. The class adds no logic or state of its own.
 */
using System.Text;
using System.Runtime.InteropServices;

namespace Printer.HardwareDevice.ImportDll
{
    public class YkPosDll
    {
        private const string dll = "dll/YkPosdll.dll";

        [DllImport("dll/YkPosdll.dll", EntryPoint = "YkOpenDevice")]
        public static extern int YkOpenDevice(int iport, int baud);
        [DllImport("dll/YkPosdll.dll", EntryPoint = "YkCloseDevice")]
        public static extern int YkCloseDevice();
        [DllImport("dll/YkPosdll.dll", EntryPoint = "YkGetDeviceHandle")]
        public static extern int YkGetDeviceHandle();
        [DllImport("dll/YkPosdll.dll", EntryPoint = "YkIsConnected")]
        public static extern int YkIsConnected();

        [DllImport("dll/YkPosdll.dll", EntryPoint = "YkInitPrinter")]
        public static extern int YkInitPrinter();

        /// <summary>
        /// The StringBuilder is marshalled as an ANSI C string, so the text is converted with the
        /// system ANSI code page before the call.
        /// </summary>
        [DllImport("dll/YkPosdll.dll", EntryPoint = "YkPrintStr", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall)]
        public static extern int YkPrintStr([MarshalAs(UnmanagedType.LPStr)] StringBuilder pstr);


        [DllImport("dll/YkPosdll.dll", EntryPoint = "YkPrintRasterBmp", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall)]

        public static extern int YkPrintRasterBmp(string bmpfile);

        /// <summary>
        /// As with YkPrintRasterBmp, the path is marshalled as ANSI, so characters outside the
        /// system code page may not survive.
        /// </summary>
        [DllImport("dll/YkPosdll.dll", EntryPoint = "YkDownloadBitmapAndPrint", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.StdCall)]
        public static extern int YkDownloadBitmapAndPrint(string bmpfile, int m);

        [DllImport("dll/YkPosdll.dll", EntryPoint = "YkFeedPaper")]
        public static extern int YkFeedPaper();

        [DllImport("dll/YkPosdll.dll", EntryPoint = "YkGetStatus")]
        public static extern int YkGetStatus(byte n);

        [DllImport("dll/YkPosdll.dll", EntryPoint = "YkGetPrinterStatus")]
        public static extern int YkGetPrinterStatus(byte n);

        [DllImport("dll/YkPosdll.dll", EntryPoint = "YkCutPaper")]
        public static extern int YkCutPaper(int m, int n);

        [DllImport("dll/YkPosdll.dll", EntryPoint = "YkSetCashBoxDriveMode")]
        public static extern int YkSetCashBoxDriveMode(int m, int t1, int t2);
        /// <summary>
        /// len is passed separately from the array, so it must not exceed data.Length.
        /// </summary>
        [DllImport("dll/YkPosdll.dll", EntryPoint = "YkDirectIO")]
        public static extern int YkDirectIO(byte[] data, int len);
    }
}
