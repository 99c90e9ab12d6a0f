/*
 * Label paper types, gap and black mark, with EnumMeta names and display order 0 and 1.
 */
using Printer.HardwareDevice.Common.Attr;

namespace HardwareDevice.Enums
{
    public enum LabelPaperMedia
    {
        [EnumMeta(Name = "间隙纸", Order = 0)]
        Gap,
        [EnumMeta(Name = "黑标纸", Order = 1)]
        BlackMark
    }
}
