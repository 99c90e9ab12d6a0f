namespace Cashier.Model.Enums;

/// <summary>
/// 生效方式
/// </summary>
public enum EffectiveMode
{
    /// <summary>
    /// StartEnd is 0, the value of an unset mode.
    /// </summary>
    StartEnd,
	PostPeriod, // 领取后 ? 天生效，持续 ？天
	Forever,
}
