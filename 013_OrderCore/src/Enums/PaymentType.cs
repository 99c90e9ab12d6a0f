using System.ComponentModel;

namespace Order.Core.Enums
{
    /// <summary>
    /// Every member has an explicit number, so reordering members does not change their values.
    /// </summary>
    public enum PaymentType
    {
        /// <summary>
        /// Set to -1, below Other, and it has no Description.
        /// </summary>
        None = -1,
        [Description("其他")]
        Other = 0,
        [Description("扫码支付")]
        Scan = 1,
        [Description("现金支付")]
        Cash = 2,
        [Description("会员支付")]
        Member = 3,
        [Description("离线码支付")]
        QrCode = 4,
        [Description("组合支付")]
        Merge = 5,
        [Description("分享付")]
        SharePay = 6,
        [Description("小程序")]
        MiniPro = 7,
        [Description("代金券")]
        Voucher = 8,
        [Description("会员积分")]
        MemberPoints = 9,
        [Description("扫呗校园通")]
        SchoolPay = 10,
        [Description("三方外卖")]
        ThirdPartyTakeaway = 11,
        [Description("三方团购")]
        ThirdPartyGroupBuy = 12,
        /// <summary>
        /// Set to 999, leaving 13 through 998 unused.
        /// </summary>
        [Description("N7支付")]
        N7 = 999,
    }
}
