using Microsoft.Win32.SafeHandles;
using NLog;
using Printer.HardwareDevice.WindosAPI.Enums;
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;

namespace Printer.HardwareDevice.WindosAPI
{
    /// <summary>
    /// 通过USB打印接口路径直接读写打印机
    /// </summary>
    public class WindowsAPI
    {
        private static readonly Logger _logger = LogManager.GetLogger("hardware");

        private const uint GENERIC_READ = 0x80000000;
        private const uint GENERIC_WRITE = 0x40000000;
        private const uint FILE_SHARE_READ_WRITE = 0x3;
        private const uint OPEN_EXISTING = 3;

        private SafeFileHandle _handle;

        [DllImport("kernel32.dll", CharSet = CharSet.Auto, SetLastError = true)]
        private static extern SafeFileHandle CreateFile(string fileName, uint desiredAccess, uint shareMode, IntPtr securityAttributes, uint creationDisposition, uint flagsAndAttributes, IntPtr templateFile);

        [DllImport("kernel32.dll", SetLastError = true)]
        private static extern bool WriteFile(SafeFileHandle handle, byte[] buffer, uint numberOfBytesToWrite, ref uint numberOfBytesWritten, IntPtr overlapped);

        [DllImport("kernel32.dll", SetLastError = true)]
        private static extern bool ReadFile(SafeFileHandle handle, byte[] buffer, uint numberOfBytesToRead, ref uint numberOfBytesRead, IntPtr overlapped);

        /// <summary>
        /// 依次尝试打开设备路径，全部失败时抛出异常
        /// </summary>
        public void Open(List<string> devicePaths)
        {
            Close();
            foreach (var path in devicePaths ?? new List<string>())
            {
                var handle = CreateFile(path, GENERIC_READ | GENERIC_WRITE, FILE_SHARE_READ_WRITE, IntPtr.Zero, OPEN_EXISTING, 0, IntPtr.Zero);
                if (!handle.IsInvalid)
                {
                    _handle = handle;
                    return;
                }
                _logger.Warn($"打开USB设备失败：{path}，错误码：{Marshal.GetLastWin32Error()}");
            }
            throw new IOException("没有可以打开的USB打印设备");
        }

        public void Close()
        {
            _handle?.Dispose();
            _handle = null;
        }

        public bool DataWrite(byte[] data, uint length, ref uint written)
        {
            if (_handle == null || _handle.IsInvalid)
            {
                return false;
            }
            return WriteFile(_handle, data, length, ref written, IntPtr.Zero);
        }

        /// <summary>
        /// 打印机状态（ESC/POS 实时状态 DLE EOT 2/3）
        /// </summary>
        public PrinterStatus CheckPrinterStatus()
        {
            var offline = QueryStatus(2);
            if (offline < 0) return PrinterStatus.COMMUNICATION_ERROR;
            if ((offline & 0x04) != 0) return PrinterStatus.COVER_OPEN;
            if ((offline & 0x20) == 0) return PrinterStatus.NORMAL;
            var error = QueryStatus(3);
            if ((error & 0x08) != 0) return PrinterStatus.CUTTER_ERROR;
            if ((error & 0x40) != 0) return PrinterStatus.HEAD_OVERHEAT;
            return PrinterStatus.UNKNOWN_ERROR;
        }

        /// <summary>
        /// 纸张状态（DLE EOT 4）
        /// </summary>
        public PrinterStatus CheckPaperSensorStatus()
        {
            var paper = QueryStatus(4);
            if (paper < 0) return PrinterStatus.COMMUNICATION_ERROR;
            return (paper & 0x60) == 0x60 ? PrinterStatus.OUT_OF_PAPER : PrinterStatus.NORMAL;
        }

        /// <summary>
        /// 发送 DLE EOT n 并读取一个状态字节，失败返回-1
        /// </summary>
        private int QueryStatus(byte n)
        {
            uint written = 0, read = 0;
            var buffer = new byte[1];
            if (!DataWrite(new byte[] { 0x10, 0x04, n }, 3, ref written) || !ReadFile(_handle, buffer, 1, ref read, IntPtr.Zero) || read == 0)
            {
                return -1;
            }
            return buffer[0];
        }
    }
}
