// Stand-in for the TSC printer SDK (TSCSDK.dll): only the members this program calls; it sends raw
// bytes to a Windows printer through the spooler (winspool.drv).
using System.Runtime.InteropServices;

namespace TSCSDK
{
    /// <summary>Raw access to a printer installed in Windows, by printer name.</summary>
    public class driver
    {
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        private class DOC_INFO_1
        {
            public string pDocName;
            public string pOutputFile;
            public string pDataType;
        }

        [DllImport("winspool.drv", CharSet = CharSet.Unicode, SetLastError = true)]
        private static extern bool OpenPrinter(string pPrinterName, out IntPtr phPrinter, IntPtr pDefault);

        [DllImport("winspool.drv", SetLastError = true)]
        private static extern bool ClosePrinter(IntPtr hPrinter);

        [DllImport("winspool.drv", CharSet = CharSet.Unicode, SetLastError = true)]
        private static extern int StartDocPrinter(IntPtr hPrinter, int level, [In] DOC_INFO_1 di);

        [DllImport("winspool.drv", SetLastError = true)]
        private static extern bool EndDocPrinter(IntPtr hPrinter);

        [DllImport("winspool.drv", SetLastError = true)]
        private static extern bool StartPagePrinter(IntPtr hPrinter);

        [DllImport("winspool.drv", SetLastError = true)]
        private static extern bool EndPagePrinter(IntPtr hPrinter);

        [DllImport("winspool.drv", SetLastError = true)]
        private static extern bool WritePrinter(IntPtr hPrinter, byte[] pBytes, int dwCount, out int dwWritten);

        private IntPtr _printer = IntPtr.Zero;

        /// <summary>True when a printer of this name is installed and can be opened.</summary>
        public bool driver_status(string printerName)
        {
            if (!OpenPrinter(printerName, out var handle, IntPtr.Zero)) return false;
            ClosePrinter(handle);
            return true;
        }

        /// <summary>Opens the printer and starts one raw print job.</summary>
        public bool openport(string printerName)
        {
            if (!OpenPrinter(printerName, out _printer, IntPtr.Zero)) return false;
            var doc = new DOC_INFO_1 { pDocName = "TSPL", pDataType = "RAW" };
            if (StartDocPrinter(_printer, 1, doc) == 0 || !StartPagePrinter(_printer))
            {
                ClosePrinter(_printer);
                _printer = IntPtr.Zero;
                return false;
            }
            return true;
        }

        /// <summary>Sends the bytes as they are, with no line ending added.</summary>
        public bool sendcommandNOCRLF(byte[] data)
        {
            if (_printer == IntPtr.Zero) return false;
            return WritePrinter(_printer, data, data.Length, out var written) && written == data.Length;
        }

        /// <summary>Ends the print job and closes the printer.</summary>
        public bool closeport()
        {
            if (_printer == IntPtr.Zero) return false;
            EndPagePrinter(_printer);
            EndDocPrinter(_printer);
            var closed = ClosePrinter(_printer);
            _printer = IntPtr.Zero;
            return closed;
        }
    }
}
