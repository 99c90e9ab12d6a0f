/*
 * Effective states of coupon base settings, numbered explicitly 10 to 13, each with a Chinese
 * Description label.
 */
using System.ComponentModel;

namespace Cashier.Model.Enums;

/// <summary>
/// 优惠券基础设置生效状态
/// </summary>
public enum EffectiveStatus
{
    [Description("已生效")]
    EFFECTIVE = 10,

    [Description("未生效")]
    INEFFECTIVE = 11,

    [Description("已终止")]
    TERMINATED = 12,

    [Description("已结束")]
    OVER = 13
}
