/*
 * Decides whether a scanned payment code is acceptable. The code must be all digits and at least
 * 18 long, and its first two digits must be in an accepted set.
 */
using Cashier.Common.Util;

namespace Cashier.Service.PayService
{
    public static class PayHelper
    {
        public const int PayCodeMinLength = 18;

        private const int WechatCodeLength = 18;
        private const int AliapyCodeLendth = 18;

        public static bool EvaluatePayCode(string code)
        {
            if (string.IsNullOrEmpty(code))
            {
                return false;
            }

            // Codes shorter than 18 characters are rejected before the numeric check.
            if (code.Length < 18)
            {
                return false;
            }

            if (!StringUtils.IsNumber(code))
            {
                return false;
            }

            // Exactly 18 digits starting with 10–15, 25–30 or 51 pass. For example,
            // "134567890123456789" is accepted, but a 19-digit code starting with 25 is rejected.
            string sub = code.Substring(0, 2);
            if ((code.Length == 18 && (sub == "10" || sub == "11" || sub == "12" || sub == "13" || sub == "14" || sub == "15")))
            {
                return true;
            }

            if ((code.Length == 18 && (sub == "25" || sub == "26" || sub == "27" || sub == "28" || sub == "29" || sub == "30")))
            {
                return true;
            }

            if (code.Length == 18 && sub == "51")
            {
                return true;
            }

            // Prefix 62 is accepted at any length of 18 or more, so a 19-digit code starting with
            // 62 passes.
            if (sub == "62")
            {
                return true;
            }

            return false;
        }
    }
}
