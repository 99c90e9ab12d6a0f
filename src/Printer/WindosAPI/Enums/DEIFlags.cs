/*
 * Flag set. The DICFG bits lie in the low byte covered by DICFG_MASK (0xFF), while Driverless and
 * IncludeWindowsServices sit above it, so masking with DICFG_MASK drops those two.
 */
using System;

namespace Printer.WindosAPI.Enums
{
    [Flags]
    public enum DEIFlags
    {
        DICFG_Default = 0x1,
        DICFG_Present = 0x2,
        DICFG_AllClasses = 0x4,
        DICFG_Profile = 0x8,
        DICFG_DeviceInterface = 0x10,
        DICFG_MASK = 0xFF,
        Driverless = 0x100,
        IncludeWindowsServices = 0x200
    }
}
