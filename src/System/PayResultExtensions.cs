/*
 * Payment helpers. One classifies a PaymentResult as finished or still pending; the other maps a
 * pay mode's PmSign code to a localized display name.
 */
using Cashier.Common.Enums;
using Cashier.Common.Model;
using Shared.Language.Strings;
using Shared.Util.Helper;

using Cashier.Common.Enums.PayEnums;

namespace System;

/// <summary>
/// 支付结果枚举扩展方法
/// </summary>
public static class PayResultExtensions
{
    /// <summary>
    /// 判断支付结果是否为完成状态
    /// </summary>
    /// <param name="payResult">支付结果枚举</param>
    /// <returns>true表示支付已完成，false表示支付进行中</returns>
    public static bool IsComplete(this PaymentResult payResult)
    {
        // Success, Fail, TimeOut and Cancel are the terminal states. Any other PaymentResult value
        // counts as still in progress.
        return payResult == PaymentResult.Success ||
               payResult == PaymentResult.Fail ||
               payResult == PaymentResult.TimeOut ||
               payResult == PaymentResult.Cancel;
    }


    public static string GetPayModeDisplayName(this SymeDorPayMode posPayMode)
    {
        if (posPayMode == null)
            throw new ArgumentNullException(nameof(posPayMode), "支付方式实体不能为null");

        // Codes must match as exact two-character strings, so "1" does not match "01". Codes 12,
        // 13 and 16 share one label, and any other code falls back to PmName or a fixed
        // placeholder.
        switch (posPayMode.PmSign)
        {
            // 第三方支付
            case "01":
                return Strings.扫码支付;
            case "02":
                return Strings.现金支付;
            case "03":
                return Strings.会员支付;
            case "04":
                return Strings.离线码支付;
            case "05":
                return Strings.组合支付;
            case "06":
                return Strings.分享付;
            case "07":
                return Strings.小程序支付;

            case "12":
            case "13":
            case "16":
                return Strings.三方团购;
            // 未知类型返回原始名称
            default:
                return posPayMode.PmName ?? "未知支付方式";
        }
    }
}
