namespace Cashier.Model.Enums;

/// <summary>
/// 积分兑换品类型
/// </summary>
public enum PointExchangeGoodsType
{
    /// <summary>
    /// Product is 0, the value of an unset exchange type.
    /// </summary>
    Product,

    CardBalance,

    Coupon,

}
