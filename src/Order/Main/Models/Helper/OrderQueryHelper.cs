/*
 * Translates pay-status values between the OrderConst constants and the uppercase codes ALL,
 * PAY_SUCCESS, REFUND_SUCCESS, NOT_PAY and CANCEL, in both directions. The two static methods
 * mirror each other, so when the constants are distinct each one maps to a code and back to
 * itself. Unknown input in either direction falls back to the ALL pairing.
 */
using Order.Main.OrderConsts;
using Shared.Util.Helper;

namespace Order.Main.Models.Helper
{
    public class OrderQueryHelper
    {
        public static string GetPayStatusEnumValue(string status)
        {
            if (status == OrderConst.All)
            {
                return "ALL";
            }
            else if (status == OrderConst.PaySuccess)
            {
                return "PAY_SUCCESS";
            }
            else if (status == OrderConst.RefundSuccess)
            {
                return "REFUND_SUCCESS";
            }
            else if (status == OrderConst.PendingPay)
            {
                return "NOT_PAY";
            }
            else if (status == OrderConst.CancelOrder)
            {
                return "CANCEL";
            }
            // Reached for null or any unmatched text, e.g. "x" gives "ALL".
            return "ALL";
        }

        public static string GetPayStatusDisplayValue(string statusEnum)
        {
            switch (statusEnum)
            {
                case "ALL":
                    return OrderConst.All;
                case "PAY_SUCCESS":
                    return OrderConst.PaySuccess;
                case "REFUND_SUCCESS":
                    return OrderConst.RefundSuccess;
                case "NOT_PAY":
                    return OrderConst.PendingPay;
                case "CANCEL":
                    return OrderConst.CancelOrder;
                default:
                    return OrderConst.All;
            }
        }
    }
}
