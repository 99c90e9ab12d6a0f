/*
 * Result codes with explicit values, Success = 200 and UnSupport = 300, each with an EnumMeta
 * description.
 */
using Printer.HardwareDevice.Common.Attr;

namespace HardwareDevice.Common.Enums
{
    public enum HardwareErrorCode
    {
        [EnumMeta(Description = "成功")]
        Success = 200,
        [EnumMeta(Description = "不支持")]
        UnSupport = 300
    }
}
