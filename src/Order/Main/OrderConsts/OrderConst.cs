/*
 * Supplies localized labels for order filters, order types, statuses and payment methods, and
 * turns a payment flow's PmSign code into a display name. The labels are static readonly fields,
 * so they are read from Strings once, when the class is first used, and keep that language
 * afterwards. GetPayFlowDisplayName maps the fixed codes directly. It passes codes "10" and "15"
 * to GetSchoolPayDesc, which builds a prefix from the code and appends a channel suffix chosen by
 * PayType.
 */
using Order.Core.Models.OrderEntitys;
using Shared.Language.Strings;
using System;

namespace Order.Main.OrderConsts
{
    /// <summary>
    /// 常量
    /// </summary>
    public static class OrderConst
    {
        //筛选时间常量
        public static readonly string All = Strings.全部;

        public static readonly string CashRegister = Strings.收银机;

        public static readonly string AllOrderSource = Strings.全部设备;

        public static readonly string Custom = Strings.自定义;

        public static readonly string Today = Strings.今天;

        public static readonly string Yestoday = Strings.昨天;

        public static readonly string Week = Strings.本周;

        public static readonly string Month = Strings.本月;

        public static readonly string SalesOrder = Strings.销售订单;

        public static readonly string RefundOrder = Strings.退货订单;

        public static readonly string PaySuccess = Strings.收款成功;

        public static readonly string RefundSuccess = Strings.退款成功;

        public static readonly string PendingPay = Strings.待收款;

        public static readonly string CancelOrder = Strings.已取消;

        public static readonly string ScanCodePay = Strings.扫码支付;

        public static readonly string CashPay = Strings.现金支付;

        public static readonly string MemberPay = Strings.会员支付;

        public static readonly string OfflineCodePay = Strings.离线码支付;

        public static readonly string CombinedPay = Strings.组合支付;

        public static readonly string SharePay = Strings.分享付;

        public static readonly string MiniProgramPay = Strings.小程序支付;

        public static string GetPayFlowDisplayName(SymeDorOrderFlow payFlow)
        {
            if (payFlow == null)
                throw new ArgumentNullException(nameof(payFlow), "支付流水实体不能为null");

            // PmSign is matched as an exact string, so "1" does not match "01". Unmatched or null
            // codes fall to the last arm, which shows the flow's own PayName, or the fixed text
            // 未知支付方式 when PayName is null.
            return payFlow.PmSign switch
            {
                "01" => ScanCodePay,
                "02" => CashPay,
                "03" => MemberPay,
                "04" => OfflineCodePay,
                "05" => CombinedPay,
                "06" => SharePay,    // 分享付
                "07" => MiniProgramPay, // 小程序支付
                "15" or "10" => GetSchoolPayDesc(payFlow),
                _ => payFlow.PayName ?? "未知支付方式",
            };
        }

        private static string GetSchoolPayDesc(SymeDorOrderFlow payFlow)
        {
            string desc = "";
            // Only "10" picks the sabeiCampusAccess prefix; any other code, which from the caller
            // can only be "15", gets sabeiCampusAndGroupMealAccess.
            if (payFlow.PmSign == "10")
            {
                desc += Strings.sabeiCampusAccess;
            }
            else
            {
                desc += Strings.sabeiCampusAndGroupMealAccess;
            }
            // A PayType outside the five cases leaves the prefix with no suffix. For example,
            // PmSign "10" with PayType 20 gives the sabeiCampusAccess text followed by the 支付宝
            // text in parentheses, while PmSign "15" with PayType 0 gives only the
            // sabeiCampusAndGroupMealAccess text.
            switch (payFlow.PayType)
            {
                case 10:
                    desc += $"({Strings.微信})";
                    break;
                case 20:
                    desc += $"({Strings.支付宝})";
                    break;
                case 110:
                    desc += $"({Strings.UnionPayCloudPay})";
                    break;
                case 90:
                    desc += $"({Strings.subsidyAccount})";
                    break;
                case 91:
                    desc += $"({Strings.consumptionAccount})";
                    break;
            }
            return desc;
        }
    }

}
