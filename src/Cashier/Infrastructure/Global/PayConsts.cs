/*
 * Payment display names and string keys for checkout. Five names are static fields filled through
 * LocalizationHelper using the zh-CN culture. The rest are compile-time constants: display names,
 * short "wx"/"ali" tags, and key-like strings.
 */
using Shared.Language.Helper;

namespace Cashier.Infrastructure.Global
{
    public class PayConsts
    {
        /// <summary>
        /// Resolved once, when PayConsts is first touched, by passing the Chinese text and zh-CN to
        /// LocalizationHelper; a later language change does not update these fields unless they are
        /// reassigned.
        /// </summary>
        public static string ScanPayment = LocalizationHelper.GetStringByValue("扫码支付", "zh-CN");
        public static string CashPayment = LocalizationHelper.GetStringByValue("现金支付", "zh-CN");

        public static string SchoolPayment = LocalizationHelper.GetStringByValue("扫呗校园通", "zh-CN");
        public static string GroupMealPayment = LocalizationHelper.GetStringByValue("扫呗团餐通", "zh-CN");
        public static string N7Payment = LocalizationHelper.GetStringByValue("碰一碰", "zh-CN");
        /// <summary>
        /// Unlike the fields above, these constants are not passed through localization.
        /// </summary>
        public const string MergePayment = "组合支付";
        public const string MemberPayment = "会员余额支付";
        public const string OfflineCodePayment = "离线码支付";
        public const string QuickPayment = "快速收银";
        public const string SharePayment = "分享付";
        public const string WXPayAuth = "wx";
        public const string ALIPayAuth = "ali";
        public const string N7PmSign = "-999";
        public const string CashAmount = "CashAmount";
        public const string MemberAmount = "MemberAmount";
        public const string SharePayAmount = "SharePayAmount";
        public const string GroupBuyPayAmount = "GroupBuyPayAmt";
        public const string PayAmountEmptyMsg = "应收金额为0无法支付";

        public const string IsPay = "IsPay";
        public const string ScanPayContext = "ScanPayContext";
        public const string PayContext = "PayContext";
        public const string PayService = "PayService";
    }
}
