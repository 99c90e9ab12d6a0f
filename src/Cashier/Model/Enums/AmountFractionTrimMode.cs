namespace Cashier.Model.Enums;

/// <summary>
/// 金额“凑整”方式
/// </summary>
public enum AmountFractionTrimMode
{
    /// <summary>
    /// 停用
    /// </summary>
    Disabled = 0,

    /// <summary>
    /// 只在“现金”时进行
    /// </summary>
    OnlyCash = 1,

    /// <summary>
    /// 全局进行
    /// </summary>
    Global = 2,
}
