using System;
using System.Runtime.InteropServices;

namespace Printer.HardwareDevice.WindosAPI.USB.SetupApi
{
    [StructLayout(LayoutKind.Sequential)]
    public struct SP_DEVINFO_DATA
    {
        public int cbSize;
        public Guid ClassGuid;
        public int DevInst;
        public nint Reserved;
    }
}
