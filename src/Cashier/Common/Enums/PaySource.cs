using System.ComponentModel;

namespace Cashier.Common.Enums;

/// <summary>
/// Only None has an explicit value. The rest count up from 1 in order, so Order is 9, and new
/// sources belong at the end.
/// </summary>
public enum PaySource
{
    /// <summary>
    /// 默认
    /// </summary>
    [Description("默认")]
    None = 0,
    /// <summary>
    /// 购物车
    /// </summary>
    [Description("购物车")]
    ShopCart,
    /// <summary>
    /// 更多支付
    /// </summary>
    [Description("更多支付")]
    MorePay,
    /// <summary>
    /// 首页扫码
    /// </summary>
    [Description("首页扫码")]
    Home,
    /// <summary>
    /// 快速收银
    /// </summary>
    [Description("快速收银")]
    QuickPay,
    /// <summary>
    /// 会员支付
    /// </summary>
    [Description("会员支付")]
    Member,
    /// <summary>
    /// 充值
    /// </summary>
    [Description("充值")]
    Recharge,
    /// <summary>
    /// 组合支付
    /// </summary>
    [Description("组合支付")]
    MergePay,
    /// <summary>
    /// 生鲜组合支付
    /// </summary>
    [Description("生鲜组合支付")]
    FreshMergePay,
    /// <summary>
    /// 订单列表
    /// </summary>
    [Description("订单列表")]
    Order,
    /// <summary>
    /// 记账
    /// </summary>
    [Description("记账")]
    Onfinal_N7_Jz,
    Ali,
    CSGM,
    Cashier,
    CloudRetail,
    FlatFood,
    FlatOrderPay,
    FlatPanel,
    GroupBuy,
    LeshuaSharePay,
    MainRight,
    MedifySale,
    OrderPay,
    POS,
    Reserve,
    ShoppingCartScanCode,
    ThirdOrderFromPOS,
    TuangouMarketingPayApp,
    UnionPay,
    WX,
    Weight,
    banliSubPayWindow,
    封存记账,
    ClickPayButton
}
