/*
 * Opens a device by name through Win32 CreateFile for write-only access, writes raw byte buffers
 * to it with WriteFile and releases it with CloseHandle. All three methods share the single handle
 * in iHandle, so Open must succeed before Writer, and Close ends its use.
 */
using System;
using System.Runtime.InteropServices;

namespace HardwareDevice.WindosAPI
{
    public class LPTAPI
    {
        nint iHandle;

        //创建文件使用参数
        const uint GENERIC_WRITE = (0x40000000);
        const uint OPEN_EXISTING = 3;
        const uint FILE_SHARE_READ = 0x00000001;
        //Definition of win32 API File attributes
        const uint FILE_ATTRIBUTE_NORMAL = 0x00000080;

        [DllImport("kernel32.dll", CharSet = CharSet.Auto)]
        public static extern nint CreateFile(string lpFileName, uint dwDesiredAccess, uint dwShareMode, nint lpSecurityAttributes, uint dwCreationDisposition, uint dwFlagsAndAttributes, nint hTemplateFile);

        [DllImport("Kernel32.dll", SetLastError = true)]
        static extern bool WriteFile(nint hFile, byte[] lpBuffer,
    uint nNumberOfBytesToWrite, ref uint lpNumberOfBytesWritten, nint lpOverlapped);

        [DllImport("kernel32.dll")]
        public static extern bool CloseHandle(nint hObject);//关闭一个内核对象，CreateFile要有所操作使用此函数关闭

        public bool Open(string name)
        {
            // The name goes into the device namespace, so "X" becomes "\\.\X". OPEN_EXISTING makes
            // the call fail rather than create a file when no such device exists.
            iHandle = LPTAPI.CreateFile("\\\\.\\" + name, LPTAPI.GENERIC_WRITE, FILE_SHARE_READ,
                IntPtr.Zero, LPTAPI.OPEN_EXISTING, LPTAPI.FILE_ATTRIBUTE_NORMAL, IntPtr.Zero);
            // Both zero and -1 (INVALID_HANDLE_VALUE) count as failure.
            if (iHandle == IntPtr.Zero || iHandle == new IntPtr(-1))
            {
                return false;
            }
            return true;
        }

        public bool Writer(byte[] m_wr_data, uint count, ref uint written)
        {
            return WriteFile(this.iHandle, m_wr_data, count, ref written, IntPtr.Zero);
        }

        /// <summary>
        /// 关闭端口句柄
        /// </summary>
        public bool Close()
        {
            // CloseHandle runs only for a real handle. iHandle is then cleared, so a second Close
            // returns false without a system call.
            var result = iHandle != IntPtr.Zero && iHandle != new IntPtr(-1) && CloseHandle(iHandle);
            iHandle = IntPtr.Zero;
            return result;
        }
    }
}
