using System.ComponentModel;

namespace Cashier.Common.Enums.PayEnums;

/// <summary>
/// 支付方式
/// </summary>
public enum PaymentType
{
    /// <summary>
    /// Default and Other share one Description text, so that label alone cannot tell them apart.
    /// Values 4 to 11 are unused, and after Other = 14, Scan_N7 is 15 and M_ProdSub is 17.
    /// </summary>
    [Description("其他")]
    Default = 0,

    /// <summary>
    /// 支付宝
    /// </summary>
    [Description("支付宝")]
    Alipay = 1,

    /// <summary>
    /// 微信
    /// </summary>
    [Description("微信")]
    WeChat = 2,

    /// <summary>
    /// 云闪付
    /// </summary>
    [Description("云闪付")]
    YunPay = 3,
    /// <summary>
    /// 翼支付
    /// </summary>
    [Description("翼支付")]
    BestPay = 12,
    /// <summary>
    /// 离线码支付
    /// </summary>
    [Description("离线码支付")]
    QrCode = 13,

    /// <summary>
    /// 其他
    /// </summary>
    [Description("其他")]
    Other = 14,
    /// <summary>
    /// 碰一碰支付
    /// </summary>
    [Description("碰一碰")]
    Scan_N7,

    /// <summary>
    /// 商品添数
    /// </summary>
    [Description("商品添数")]
    M_ProdAdd,

    /// <summary>
    /// 商品减数
    /// </summary>
    [Description("商品减数")]
    M_ProdSub,
    jdPay,
}
