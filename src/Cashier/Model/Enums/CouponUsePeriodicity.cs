namespace Cashier.Model.Enums;

/// <summary>
/// 优惠券使用周期性
/// </summary>
public enum CouponUsePeriodicity
{
    /// <summary>
    /// 不限制
    /// </summary>
    NoLimit,
    
    /// <summary>
    /// 每周
    /// </summary>
    Weekly,

    /// <summary>
    /// 每月
    /// </summary>
    Monthly
}
