/*
 * Weighing modes: Genaral 0, Weight 1, Count 2. Toledo PLU generation tests for Weight.
 */
using System.ComponentModel;

namespace HardwareDevice.Common.Enums
{
    public enum WeightWayNew
    {
        [Description("普通")]
        Genaral,
        [Description("计重")]
        Weight,
        [Description("计数")]
        Count
    }
}
