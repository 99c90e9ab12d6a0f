/*
 * Print rotation of none or 180 degrees, with EnumMeta names and display order 0 and 1.
 */
using Printer.HardwareDevice.Common.Attr;

namespace HardwareDevice.Enums
{
    public enum PrintDirectionNew
    {
        [EnumMeta(Name = "无旋转", Order = 0)]
        Rotate0,
        [EnumMeta(Name = "旋转180\u00AD°", Order = 1)]
        Rotate180
    }
}
