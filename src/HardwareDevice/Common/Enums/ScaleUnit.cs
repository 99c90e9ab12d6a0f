/*
 * Weight units with display text in Description. None is 0 and is described as not set; kg follows
 * as 1.
 */
using System.ComponentModel;

namespace HardwareDevice.Common.Enums
{
    public enum ScaleUnit
    {
        [Description("未设置")]
        None,
        [Description("kg")]
        kg,
        [Description("两")]
        两,
        [Description("克")]
        克,
        [Description("斤")]
        斤,
        [Description("公斤")]
        公斤
    }
}
