namespace Cashier.Common.Enums;

/// <summary>
/// Numbering starts at 1, so a default 0 names no member. GroupBuy is 6.
/// </summary>
public enum PayTypeEnumsDto
{
    /// <summary>
    /// 反扫支付
    /// </summary>
    BarCode = 1,
    /// <summary>
    /// 正扫支付
    /// </summary>
    QrCode,
    /// <summary>
    /// 碰一碰支付
    /// </summary>
    N7,
    /// <summary>
    /// 校园卡支付
    /// </summary>
    SchoolPay,
    /// <summary>
    /// 聚合支付
    /// </summary>
    AggregatePay,
    /// <summary>
    /// 团购
    /// </summary>
    GroupBuy,
    Alipay,
    PreSale,
    StoredValueCardPayment,
    Wechat,
}
