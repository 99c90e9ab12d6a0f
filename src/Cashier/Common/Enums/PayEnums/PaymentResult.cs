/*
 * Payment results: Default (0) has no Description; later members count up from Success at 1, so
 * Cancel is 6.
 */
namespace Cashier.Common.Enums.PayEnums;
using System.ComponentModel;

/// <summary>
/// 支付结果状态
/// </summary>
public enum PaymentResult
{
    Default = 0,
    [Description("成功")]
    Success = 1,
    [Description("失败")]
    Fail,
    [Description("支付中")]
    Paying,
    [Description("超时")]
    TimeOut,
    [Description("支付过程中未收到响应（非终态）")]
    UnAnswer,
    [Description("已取消")]
    Cancel
}
