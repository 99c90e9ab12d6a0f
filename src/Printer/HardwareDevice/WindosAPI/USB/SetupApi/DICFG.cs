using System;

namespace Printer.HardwareDevice.WindosAPI.USB.SetupApi
{
    /// <summary>
    /// SetupDiGetClassDevs 的 DIGCF 标志
    /// </summary>
    [Flags]
    public enum DICFG
    {
        DEFAULT = 0x1,
        PRESENT = 0x2,
        ALLCLASSES = 0x4,
        PROFILE = 0x8,
        DEVICEINTERFACE = 0x10
    }
}
