using System.ComponentModel;

namespace Cashier.Common.Enums.OrderEnums;

/// <summary>
/// 业务支付状态
/// <para>用于标识业务订单支付结果</para>
/// </summary>
public enum FlowPayStatus
{
    /// <summary>
    /// 待支付
    /// </summary>
    [Description("未支付")]
    Unpaid = 0,

    /// <summary>
    /// 支付成功
    /// </summary>
    [Description("支付成功")]
    Paid = 1,

    /// <summary>
    /// 支付失败
    /// </summary>
    [Description("支付失败")]
    PaidFailed = 2,

    /// <summary>
    /// 支付中
    /// </summary>
    [Description("支付中")]
    Paying = 3,

    /// <summary>
    /// 退款成功
    /// </summary>
    [Description("退款成功")]
    RefundedSuccess = 5,

    /// <summary>
    /// 退款失败
    /// </summary>
    [Description("退款失败")]
    RefundedFailed = 6,

    /// <summary>
    /// 退款中
    /// </summary>
    [Description("退款中")]
    Refunding = 8,
}
