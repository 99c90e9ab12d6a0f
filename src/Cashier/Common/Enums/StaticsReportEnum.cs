namespace Cashier.Common.Enums;

/// <summary>
/// Values are positional, 0 to 4, so add new reports only at the end.
/// </summary>
public enum StaticsReportEnum
{
    /// <summary>
    /// 营业统计表
    /// </summary>
    IncomeStatementReport,

    /// <summary>
    /// 收款统计报表
    /// </summary>
    PaymentReport,

    /// <summary>
    /// 商品数据统计表
    /// </summary>
    ProductDataReport,

    /// <summary>
    /// 库存数据统计表
    /// </summary>
    InventoryDataReport,

    /// <summary>
    /// 优惠券统计
    /// </summary>
    CouponStat,
    ClubOrder,
}
