/*
 * Rounding discount kinds; Mo has no explicit value and follows RoundJiaoHalf as 4.
 */
using System.ComponentModel;

namespace Cashier.Common.Enums
{
    public enum RoundType
    {
        None = 0,
        [Description("抹角优惠")]
        RoundJiao = 1,
        [Description("抹分优惠")]
        RoundFen = 2,
        [Description("抹角到0.5")]
        RoundJiaoHalf = 3,
        Mo,
    }
}
