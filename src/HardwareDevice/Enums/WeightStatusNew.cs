/*
 * Status of a weight reading, numbered from Empty (0) to Key (10). Every member except Key has a
 * Description with display text.
 */
using System.ComponentModel;

namespace HardwareDevice.Enums
{
    public enum WeightStatusNew
    {
        [Description("无重量")]
        Empty,
        [Description("称重中")]
        Weighting,
        [Description("稳定")]
        Stable,
        [Description("负重量")]
        NegativeWeight,
        [Description("负载")]
        Load,
        [Description("超载")]
        OverLoad,
        [Description("异常")]
        Error,
        [Description("待称重")]
        UnWeight,
        [Description("清零")]
        ClearZero,
        [Description("去皮")]
        PeelSkin,
        Key,
    }
}
