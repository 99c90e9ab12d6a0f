/*
 * Payment channels. Every member except None = 0 carries a Description attribute, and values run
 * implicitly from leshua = 1 to Scrcu = 21 in declaration order.
 */
using System.ComponentModel;

namespace Cashier.Model.Enums;

///<summary>
/// 支付渠道
/// </summary>
public enum PayChannelEnum
{
    None = 0,
    [Description("乐刷支付")] leshua,
    [Description("盒子支付")] boxPay,
    [Description("工行支付")] icbc,
    [Description("全景支付")] quanjing,
    [Description("嗨客支付")] hicoo,
    [Description("")] allinpay,
    /// <summary>
    /// Values here depend only on position, so inserting a member earlier in the list shifts every
    /// later one; one inserted before ccb would move ccb from 7 to 8.
    /// </summary>
    [Description("建行龙支付")] ccb,
    [Description("扫呗支付")] mivedor,
    [Description("微邮付")] wyf,
    [Description("星驿付")] xyf,
    [Description("汇来米")] hlm,
    [Description("汇旺财")] hwc,
    [Description("收银宝")] syb,
    [Description("农行云BMP")] bmp,
    [Description("翼支付")] yzf,
    [Description("嘉联支付")] jlzf,
    [Description("邮储支付")] PSBC,
    [Description("直连支付")] direct,
    [Description("随行付")] SuiXing,
    [Description("运通支付")] YunTong,
    [Description("四川农信")] Scrcu
}
