namespace Cashier.Model.Enums;

/// <summary>
/// 优惠定价方式
/// </summary>
public enum PreferentialPricingWay
{
    /// <summary>
    /// None is -1, so Special is 0 and SharedItemTotal is 3.
    /// </summary>
    None = -1,

    Special,

    Discount,

    /// <summary>
    /// 共享优惠全单 
    /// </summary>
    SharedTotal,

    /// <summary>
    /// 共享优惠全单 
    /// </summary>
    SharedItemTotal,
}
