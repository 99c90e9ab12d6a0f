/*
 * Lists payment methods as integer codes; codes 0 to 12 and 999 carry a Description with their
 * display name.
 */
using System.ComponentModel;

namespace Order.Core.Enums
{
    public enum PaymentType
    {
        /// <summary>
        /// None sits below the 0-based range and has no Description, so a description lookup on it
        /// finds no attribute.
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
        /// N7 uses 999, apart from the consecutive codes 0 to 12 and below the block starting at
        /// 1000.
        /// </summary>
        [Description("N7支付")]
        N7 = 999,
        /// <summary>
        /// The members below name the stored pm_sign codes of pending orders (see
        /// OrderPendingService.PmsignToPaymentType); their numbers start after N7.
        /// </summary>
        微信支付 = 1000,
        /// <summary>
        /// These members carry no Description, so any description lookup on them falls back to
        /// whatever the caller does without an attribute.
        /// </summary>
        支付宝 = 1001,
        线下会员 = 1002,
        美团支付 = 1003,
        现金支付 = 1004,
        电子券 = 1005,
        代金券 = 1006,
        银行卡支付 = 1007,
        美团券码团购 = 1008,
        美团会员卡 = 1009,
        系统抹零 = 1010,
        储值卡支付 = 1011,
        其他支付 = 1012,
        未知 = 1013,
    }
}
