/*
 * Holds shared payment strings and a lookup of polling delays. PayConsts mixes payment-method
 * display labels with key names, and PollingInterval maps an attempt number to a delay value.
 */
using System.Collections.Generic;

namespace Member.Main.Models
{
    public class PayConsts
    {
        public const string MergePayment = "组合支付";
        public const string ScanPayment = "扫码支付";
        public const string CashPayment = "现金支付";
        public const string MemberPayment = "会员余额支付";
        public const string OfflineCodePayment = "离线码支付";
        public const string QuickPayment = "快速收银";//特殊支付
        public const string SchoolPayment = "校园通";
        public const string WXPayAuth = "wx";
        public const string ALIPayAuth = "ali";
        public const string N7Payment = "碰一碰";
        public const string CashAmount = "CashAmount";//金额
        /// <summary>
        /// Message shown when the amount due is zero and payment cannot go ahead.
        /// </summary>
        public const string PayAmountEmptyMsg = "应收金额为0无法支付";
        public const string IsPay = "IsPay";
        public const string ScanPayContext = "ScanPayContext";
        public const string PayContext = "PayContext";
        public const string PayService = "PayService";
    }

    public class PollingInterval
    {
        private const int PollDuration = 3000;
        private static readonly Dictionary<int, int> PollingDic = new Dictionary<int, int>
        {
                {1,1000},
                {2,2000 },
                {3,3000}
        };
        /// <summary>
        /// Looks the number up in PollingDic, so 1 gives 1000, 2 gives 2000 and 3 gives 3000. Any
        /// other number, such as 0, 4 or a negative value, falls back to PollDuration, which is
        /// 3000.
        /// </summary>
        public static int GetPollValue(int number)
        {
            if (!PollingDic.ContainsKey(number))
            {
                return PollDuration;
            }
            return PollingDic[number];
        }
    }
}
