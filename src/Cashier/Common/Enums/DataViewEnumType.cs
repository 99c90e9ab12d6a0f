namespace Cashier.Common.Enums;

/// <summary>
/// 数据报表明细页类型
/// </summary>
public enum DataViewEnumType
{
    /// <summary>
    /// 订单来源统计
    /// </summary>
    OrderSourceReport,

    /// <summary>
    /// 收银员数据统计
    /// </summary>
    CashierDataReport,

    /// <summary>
    /// 优惠构成统计
    /// </summary>
    DiscountComReport,

    /// <summary>
    /// 支付来源统计
    /// </summary>
    PaySourceDataReport,

    /// <summary>
    /// 会员充值分组统计
    /// </summary>
    VipRechargeGroupReport,

    /// <summary>
    /// 商品销量统计
    /// </summary>
    ProductVolumeReport,

    /// <summary>
    /// 分类销量统计
    /// </summary>
    CategoryVolumeReport
}
