using System.ComponentModel;

namespace Cashier.Common.Enums;

/// <summary>
/// 支付方式
/// </summary>
public enum PmSignType
{
    /// <summary>
    /// 未选中
    /// </summary>
    None = -1,

    /// <summary>
    /// 其他
    /// </summary>
    [Description("其他")]
    Other,

    /// <summary>
    /// 扫码支付
    /// </summary>
    [Description("扫码支付")]
    Scan,

    /// <summary>
    /// 现金支付
    /// </summary>
    [Description("现金支付")]
    Cash,

    /// <summary>
    /// 会员支付
    /// </summary>
    [Description("会员支付")]
    Member,

    /// <summary>
    /// 离线码支付
    /// </summary>
    [Description("离线码支付")]
    QrCode,

    /// <summary>
    /// 组合支付
    /// </summary>
    [Description("组合支付")]
    Merge,

    /// <summary>
    /// 分享付
    /// </summary>
    [Description("分享付")]
    SharePay,

    /// <summary>
    /// 小程序支付
    /// </summary>
    [Description("小程序")]
    MiniPro,

    /// <summary>
    /// 团购券
    /// </summary>
    [Description("团购券")]
    GroupVoucher,
    /// <summary>
    /// 会员积分支付
    /// </summary>
    [Description("会员积分")]
    MemberPoints,
    /// <summary>
    /// 校园卡支付
    /// </summary>
    [Description("扫呗校园通")]
    SchoolPay,

    /// <summary>
    /// 三方外卖支付
    /// </summary>
    [Description("三方外卖")]
    ThirdPartyTakeaway,
    /// <summary>
    /// 美团团购券
    /// </summary>
    [Description("美团团购")]
    GroupVoucher_MeiTuan,

    /// <summary>
    /// 抖音团购券
    /// </summary>
    [Description("抖音团购")]
    GroupVoucher_DouYin,

    /// <summary>
    /// 淘宝团购券
    /// </summary>
    [Description("淘宝闪购团购")]
    GroupVoucher_TaoBao = 16,

    /// <summary>
    /// 大领目扫呗团餐通
    /// </summary>
    [Description("扫呗团餐通")]
    GroupMealPay = 15,

    /// <summary>
    ///  N7碰一碰支付
    /// </summary>
    [Description("碰一碰支付")]
    N7 = -999,
    AliPay,
    Alipay,
    BagPay,
    BalanceCustomer,
    Bank,
    CTC,
    DEDUCT_POINTS,
    Default,
    Gift_Amount_Redemption,
    Gift_Point_Redeeming,
    HUIBAO,
    JHZF,
    LcPay,
    NoAccountPayforme,
    NoCardPay,
    Non_Zero_Settle,
    PeriodPay,
    PreSale,
    Quick,
    SGYH_POINT,
    StoredValueCardPaymentW,
    TraceType,
    USDC,
    Wechat,
    Wechat_alipay,
    威有云闪付,
    微信刷卡支付,
    微信扫码预支付,
    微信支付,
    房间支付,
    抖音预支付,
    挂账,
    支付宝,
    支付宝刷卡支付,
    美团闪惠,
    美团预支付,
    花生换购支付宝与微信刷脸取货,
    花生换购支付宝与微信扫码取货,
    銀聯掃碼,
    银联,
    银行卡,

    /// <summary>
    /// 自定义按钮（如快捷支付末尾的"更多支付"），不是真实的支付方式，不上传服务端
    /// </summary>
    [Description("自定义")]
    Custom
}
