/*
 * Checks an entered amount against a configured limit for price adjustments, whole-order
 * reductions and whole-order discounts, and formats a decimal for display with two to four
 * decimals. Each check returns true when the value is within the limit. Every method is a static,
 * stateless calculation with no shared state and no required call order.
 */
using System;

namespace Cashier.Common.Helper
{
    public class AmountHelper
    {
        /// <summary>
        /// 价格调整限额校验
        /// </summary>
        /// <param name="limitAmount">限额</param>
        /// <param name="receivableAmount">原价</param>
        /// <param name="result">调整后金额</param>
        /// <returns>true限额内 false 限额外</returns>
        public static bool ValidatePriceAdjustment(decimal limitAmount, decimal receivableAmount, decimal result)
        {
            // Zero and decimal.MaxValue mean no limit, so any result passes. Otherwise the result
            // must lie within limitAmount of receivableAmount, with both ends included. For
            // example, limit 5 and original 100 accept 95 to 105 and reject 105.01. A negative
            // limit leaves no value that passes.
            if (limitAmount == decimal.Zero || limitAmount == decimal.MaxValue)
            {
                return true;
            }
            return limitAmount + receivableAmount >= result
                && receivableAmount - limitAmount <= result;
        }

        /// <summary>
        /// 全单减免限额校验
        /// </summary>
        /// <param name="limitAmount">限额</param>
        /// <param name="currentDiscount">当前优惠金额</param>
        /// <returns>true限额内 false 限额外</returns>
        public static bool ValidateWholeOrderReduction(decimal limitAmount, decimal currentDiscount)
        {
            // Any limit at or below zero, or decimal.MaxValue, means no limit. Otherwise the
            // discount may equal the limit but not exceed it: limit 50 accepts 50 and rejects
            // 50.01.
            if (limitAmount <= decimal.Zero || limitAmount == decimal.MaxValue)
            {
                return true;
            }
            return limitAmount >= currentDiscount;
        }

        /// <summary>
        /// 全单折扣限额校验
        /// </summary>
        /// <param name="discountLimit">限额</param>
        /// <param name="currentDiscount">当前折扣</param>
        /// <returns>true在限额内 false超出限额</returns>
        public static bool ValidateWholeOrderDiscount(decimal discountLimit, decimal currentDiscount)
        {
            // A limit at or below zero passes everything. Otherwise the current value must be at
            // least the limit: limit 0.8 accepts 0.8 and 0.9 and rejects 0.7. Unlike the two
            // checks above, decimal.MaxValue has no special case here.
            if (discountLimit <= decimal.Zero)
            {
                return true;
            }
            return discountLimit <= currentDiscount;
        }


        public static string FormatPurPriceDisplayValue(decimal value)
        {
            // Rounds half away from zero to 4 places, then uses the shortest of F2, F3 and F4 that
            // shows the value exactly: 3 → 3.00, 1.5 → 1.50, 1.234 → 1.234, 1.23456 → 1.2346.
            // Values with one or two decimals both use F2. The decimal separator follows the
            // current culture.
            var roundValue = Math.Round(value, 4, MidpointRounding.AwayFromZero);
            if (roundValue % 1 == 0)
                return roundValue.ToString("F2", System.Globalization.CultureInfo.CurrentCulture);
            if ((roundValue * 100) % 1 == 0)
                return roundValue.ToString("F2", System.Globalization.CultureInfo.CurrentCulture);
            if ((roundValue * 1000) % 1 == 0)
                return roundValue.ToString("F3", System.Globalization.CultureInfo.CurrentCulture);
            return roundValue.ToString("F4", System.Globalization.CultureInfo.CurrentCulture);
        }
    }
}
