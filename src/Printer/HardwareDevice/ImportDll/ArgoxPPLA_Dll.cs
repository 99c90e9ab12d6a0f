/*
 * Declares entry points into a native PPLA label-printer library, called by
 * ArgoxPPLA_dll_Channell. Its OpenAsync checks the USB buffer length, enumerates devices, reads
 * device info and creates the printer. Init then sets the unit, media, sensor and label size,
 * SendDataAsync writes data, and CloseConnect closes the printer.
 */
using System.Runtime.InteropServices;

namespace Printer.HardwareDevice.ImportDll
{
    /// <summary>
    /// 立象(Argox) PPLA 标签打印机
    /// </summary>
    public class ArgoxPPLA_Dll
    {
        /// <summary>
        /// Every import below names this file, so renaming or moving the library needs only this
        /// constant changed.
        /// </summary>
        private const string dllname = @"dll/Win_PPLA.dll";

        [DllImport(dllname, CharSet = CharSet.Ansi)]
        public static extern void A_ClosePrn();

        /// <summary>
        /// selection 12 为USB，返回0为成功
        /// </summary>
        [DllImport(dllname, CharSet = CharSet.Ansi)]
        public static extern int A_CreatePrn(int selection, string filename);

        [DllImport(dllname, CharSet = CharSet.Ansi)]
        public static extern int A_GetUSBBufferLen();

        [DllImport(dllname, CharSet = CharSet.Ansi)]
        public static extern int A_EnumUSB(byte[] buf);

        /// <summary>
        /// The bytes written to pDevicePath, cut to pDevicePathLen, are what the channel passes to
        /// A_CreatePrn as its filename.
        /// </summary>
        [DllImport(dllname, CharSet = CharSet.Ansi)]
        public static extern int A_GetUSBDeviceInfo(int nPort, byte[] pDeviceName, out int pDeviceNameLen, byte[] pDevicePath, out int pDevicePathLen);

        [DllImport(dllname, CharSet = CharSet.Ansi)]
        public static extern int A_Set_Unit(char unit);

        /// <summary>
        /// The channel passes 2 for black-mark media, otherwise 1, and zero for the rest.
        /// </summary>
        [DllImport(dllname, CharSet = CharSet.Ansi)]
        public static extern int A_Set_Syssetting(int transfer, int cut_peel, int length, int zero, int pause);

        [DllImport(dllname, CharSet = CharSet.Ansi)]
        public static extern int A_Set_Sensor_Mode(char type, int continuous);

        /// <summary>
        /// The channel passes width and row space scaled by ten, so 60 becomes 600.
        /// </summary>
        [DllImport(dllname, CharSet = CharSet.Ansi)]
        public static extern int A_Set_LabelForSmartPrint(int lablength, int gaplength);

        [DllImport(dllname, CharSet = CharSet.Ansi)]
        public static extern int A_Set_ProcessDlg(int show);

        /// <summary>
        /// IsImmediate 为1时立即发送，返回0为成功
        /// </summary>
        [DllImport(dllname, CharSet = CharSet.Ansi)]
        public static extern int A_WriteData(int IsImmediate, byte[] pbuf, int length);
    }
}
