namespace Cashier.Model.Enums;

/// <summary>
/// The only member is pinned at 30, so a default 0 matches no member.
/// </summary>
public enum PricingScaleSerials
{
    /// <summary>
    /// 中启精准协议
    /// </summary>
    ZhongQi = 30
}
