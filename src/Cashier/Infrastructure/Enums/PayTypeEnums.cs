/*
 * Payment kinds numbered from 1; the unannotated trailing members continue implicitly, so 银联 is 6
 * and 微信_支付宝 is 9.
 */
using System.ComponentModel;

namespace Cashier.Infrastructure.Enums
{
    public enum PayTypeEnums
    {
        [Description("扫码支付")]
        BarCodePay = 1,
        [Description("离线码支付")]
        QrCodePay = 2,
        [Description("碰一碰支付")]
        N7Pay = 3,
        [Description("校园通支付")]
        SchoolPay = 4,
        [Description("登录会员后支付")]
        AggregatePay = 5,
        银联,
        微信支付,
        支付宝,
        微信_支付宝,
    }
}
