/*
 * Sends raw byte streams to a Windows printer through the print spooler, and reads the printer's
 * driver name, job count and status. A caller first calls Open so that hPrinter holds a spooler
 * handle. SendData then wraps each payload in its own RAW document and page, with the ESC/POS init
 * and font bytes in front of it. PrintInfo queries level-2 printer details through the same
 * handle. Close releases the handle and sets it back to zero, so Open must run again before any
 * further send or query.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;
using Newtonsoft.Json.Converters;
using NLog;
using Printer.HardwareDevice.Model;

namespace Printer.HardwareDevice.WindosAPI

{
    public class DriverAPI
    {
        protected static readonly Logger _logger = LogManager.GetLogger("hardware");

        // ESC/POS指令序列
        private static readonly byte[] ESC_POS_Init = new byte[] { 0x1B, 0x40 }; // 初始化打印机
        private static readonly byte[] ESC_POS_PrintAndFeed = new byte[] { 0x0A }; // 打印并换行 
        private static readonly byte[] ESC_POS_Font = new byte[] { 0x1B, 0x21, 0x00 }; // 设置字体

        /// <summary>
        /// Handle filled in by OpenPrinter in Open and read by SendData and PrintInfo without any
        /// check; zero means nothing is open, which Close relies on.
        /// </summary>
        protected IntPtr hPrinter = IntPtr.Zero;

        private readonly int MaxLenght = 20;

        #region Windows API 声明

        // 打开打印机
        [DllImport("winspool.drv", SetLastError = true, CharSet = CharSet.Auto, ExactSpelling = false)]
        public static extern bool OpenPrinter(string szPrinterName,
            ref IntPtr phPrinter,
            IntPtr pd
        );

        /// <summary>
        /// Bound to the wide-character entry point so that the LPWStr fields of DOCINFOW match what
        /// the spooler reads; SendData passes level 1, which selects this three-string layout.
        /// </summary>
        [DllImport("winspool.Drv", EntryPoint = "StartDocPrinterW", SetLastError = true, CharSet = CharSet.Unicode, ExactSpelling = true, CallingConvention = CallingConvention.StdCall)]
        public static extern bool StartDocPrinter(
            IntPtr hPrinter,
            int level,
            ref DOCINFOW pDI
        );

        // 特殊结构体定义
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
        public struct DOCINFOW
        {
            /// <summary>
            /// Field order must mirror the native DOC_INFO_1 layout, since the struct is marshalled
            /// by position.
            /// </summary>
            [MarshalAs(UnmanagedType.LPWStr)] public string pDocName;
            /// <summary>
            /// Left null by SendData, so the job goes to the printer rather than to a file.
            /// </summary>
            [MarshalAs(UnmanagedType.LPWStr)] public string pOutputFile;

            /// <summary>
            /// SendData sets this to RAW, so the spooler passes the bytes through unchanged, which
            /// the ESC/POS commands need.
            /// </summary>
            [MarshalAs(UnmanagedType.LPWStr)] public string pDataType;
        }

        [DllImport("winspool.drv", CharSet = CharSet.Auto, SetLastError = true)]
        public static extern bool StartPagePrinter(IntPtr hPrinter);

        /// <summary>
        /// dwWritten receives the count of bytes actually written, but WriteData judges success
        /// from the return value alone.
        /// </summary>
        [DllImport("winspool.drv", CharSet = CharSet.Auto, SetLastError = true)]
        public static extern bool WritePrinter(
            IntPtr hPrinter,
            byte[] pBytes,
            uint dwCount,
            ref uint dwWritten
        );

        [DllImport("winspool.drv", CharSet = CharSet.Auto, SetLastError = true)]
        public static extern bool EndPagePrinter(IntPtr hPrinter);

        [DllImport("winspool.drv", CharSet = CharSet.Auto, SetLastError = true)]
        public static extern bool EndDocPrinter(IntPtr hPrinter);

        [DllImport("winspool.drv", CharSet = CharSet.Auto, SetLastError = true)]
        public static extern bool ClosePrinter(IntPtr hPrinter);

        // 检测状态
        [DllImport("winspool.drv", SetLastError = true)]
        public static extern bool EnumJobs(IntPtr hPrinter, uint FirstJob, uint NumJobs, uint Level,
            IntPtr pJobInfo, uint cbBuf, ref uint pcbNeeded, ref uint pcReturned);

        /// <summary>
        /// PrintInfo calls this twice: first with a null buffer and a size of zero to learn
        /// dwNeeded, then with a buffer of that size.
        /// </summary>
        [DllImport("winspool.drv", CharSet = CharSet.Auto, SetLastError = true)]
        public static extern bool GetPrinter(IntPtr hPrinter, uint level, IntPtr pPrinter, uint cdBuf,
            out uint dwNeeded);

        private const uint PRINTER_INFO_2_LEVEL = 2; // 级别2获取详细打印机信息


        /// <summary>
        /// Field order and types must match the native PRINTER_INFO_2 exactly, because
        /// PtrToStructure reads the buffer by position; the string fields point into that same
        /// buffer.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
        public struct PRINTER_INFO_2
        {
            [MarshalAs(UnmanagedType.LPTStr)] public string pServerName;
            [MarshalAs(UnmanagedType.LPTStr)] public string pPrinterName;
            [MarshalAs(UnmanagedType.LPTStr)] public string pShareName;
            [MarshalAs(UnmanagedType.LPTStr)] public string pPortName;
            [MarshalAs(UnmanagedType.LPTStr)] public string pDriverName;
            [MarshalAs(UnmanagedType.LPTStr)] public string pComment;
            [MarshalAs(UnmanagedType.LPTStr)] public string pLocation;
            public IntPtr pDevMode;

            [MarshalAs(UnmanagedType.LPTStr)] public string pSepFile;
            [MarshalAs(UnmanagedType.LPTStr)] public string pPrintProcessor;
            [MarshalAs(UnmanagedType.LPTStr)] public string pDatatype;
            [MarshalAs(UnmanagedType.LPTStr)] public string pParameters;
            public IntPtr pSecurityDescriptor;
            public uint Attributes;
            public uint Priority;
            public uint DefaultPriority;
            public uint StartTime;
            public uint UntilTime;
            public uint Status;
            public uint cJobs;
            public uint AveragePPM;
        }
        #endregion

        public DriverAPI()
        {
        }

        /// <summary>
        /// 关闭打印机句柄
        /// </summary>
        public void Close()
        {
            // The guard lets Close be called again safely after the handle has been released.
            if (this.hPrinter != IntPtr.Zero)
            {
                ClosePrinter(this.hPrinter);
                this.hPrinter = IntPtr.Zero;
            }
        }

        /// <summary>
        /// Returns whether OpenPrinter succeeded; on success hPrinter holds the handle. The null
        /// third argument opens the printer with its default access and settings.
        /// </summary>
        public bool Open(string printerName)
        {
            var pass = true;
            DOCINFOW di = new DOCINFOW();
            di.pDocName = "MiveDor" + DateTime.Now.ToString();
            di.pDataType = "RAW";
            if (OpenPrinter(printerName, ref this.hPrinter, IntPtr.Zero))
            {
                pass = true;
            }
            else
            {
                pass = false;
            }
            return pass;
        }

        /// <summary>
        /// Each call makes one spooler job: start the document, start the page, do three writes,
        /// end the page, end the document. EndDocPrinter runs whenever the document started, even
        /// if the page failed. The result is true only if both starts and all three writes succeed.
        /// </summary>
        public bool SendData(byte[] data)
        {
            var pass = true;
            DOCINFOW di = new DOCINFOW();
            di.pDocName = "MiveDor" + DateTime.Now.ToString();
            di.pDataType = "RAW";
            // 成功启动
            if (StartDocPrinter(this.hPrinter, 1, ref di))
            {
                // 成功启动
                if (StartPagePrinter(this.hPrinter))
                {
                    // Each step keeps an earlier failure through "&& pass". For example, if init
                    // fails and the font write succeeds, the value is true && false, which is
                    // false. WriteData sits on the left of &&, so every write still runs.
                    pass = WriteData(this.hPrinter, ESC_POS_Init);
                    pass = WriteData(this.hPrinter, ESC_POS_Font) && pass;
                    // A failed write sets pass to false and is also logged.
                    pass = WriteData(this.hPrinter, data) && pass;
                    EndPagePrinter(this.hPrinter);
                }
                else
                {
                    // The error code is read right after the failing call, before the logger runs.
                    var errorCode = Marshal.GetLastWin32Error();
                    pass = false;
                    _logger.Error($@"开始页面失败{errorCode.ToString()}");
                }

                EndDocPrinter(this.hPrinter);
            }
            else
            {
                var errorCode = Marshal.GetLastWin32Error();
                pass = false;
                _logger.Error($"初始化打印机失败{errorCode.ToString()}");
            }

            return pass;
        }

        /// <summary>
        /// Uses the two-call pattern to size the buffer. If the second GetPrinter call fails, it
        /// returns a default DevicePrintInfo.
        /// </summary>
        public DevicePrintInfo PrintInfo()
        {
            uint dwNeeded = 0;
            // 第一次调用GetPrinter获取所需缓冲区大小
            GetPrinter(this.hPrinter, PRINTER_INFO_2_LEVEL, IntPtr.Zero, 0, out dwNeeded);

            // 分配内存并获取打印机信息
            IntPtr pInfo = Marshal.AllocHGlobal((int)dwNeeded);
            try
            {
                if (
                    GetPrinter(this.hPrinter, PRINTER_INFO_2_LEVEL, pInfo, dwNeeded, out dwNeeded
                    )
                )
                {
                    // PtrToStructure copies the strings into managed strings here, before the
                    // finally block frees the buffer they point into.
                    PRINTER_INFO_2 printerInfo = (PRINTER_INFO_2)Marshal.PtrToStructure(pInfo, typeof(PRINTER_INFO_2));
                    var devicePrintInfo = new DevicePrintInfo()
                    {
                          DriverName = printerInfo.pDriverName,
                          Jobs = (int)printerInfo.cJobs,
                          Status = (int)printerInfo.Status,
                    };
                    return devicePrintInfo;
                }
            }
            finally
            {
                // Runs on both paths, including the early return of the filled result.
                Marshal.FreeHGlobal(pInfo);
            }

            return new DevicePrintInfo();
        }

        /// <summary>
        /// On failure, logs the Win32 error code; data must not be null, because its Length is read
        /// first.
        /// </summary>
        private bool WriteData(IntPtr hPrinter, byte[] data)
        {
            uint written = 0;
            bool bSuccess = WritePrinter(hPrinter, data, (uint)data.Length, ref written);
            if (!bSuccess)
            {
                var code = Marshal.GetLastWin32Error();

                _logger.Error(@"打印机发送数据失败 :{0}", code);
            }

            return bSuccess;
        }
    }
}
