/*
 * Sets the scales used for amounts, prices and quantities, and rounds, formats and validates money
 * values through NumberUtil. CheckAmount throws when a value has more than two decimal places or
 * exceeds MaxOrderAmount. There is no lower bound, so a negative value is limited only by the
 * decimal-place check.
 */
using System;

namespace Shared.Util.Helper
{
    /// <summary>
    /// 金额常量
    /// </summary>
    public class PriceConst
    {
        public const int AmountScale = 2;//金额小数位
        public const string AmountFormat = "0.00";
        public const int PriceScale = 2;//单价小数位
        public const string PriceFormat = "0.00";
        public const int QuantityScale = 3;//重量小数位
        public const string QuantityFormat = "0.000";
    }
    /// <summary>
    /// 金额相关函数
    /// </summary>
    public static class PriceHelper
    {
        /// <summary>
        /// 订单最大金额：9999万9999元9角9分
        /// </summary>
        public const decimal MaxOrderAmount = 99999999.99m;
        /// <summary>
        /// Built once when the type is initialised, with MaxOrderAmount interpolated into the
        /// message.
        /// </summary>
        public static readonly string PayAmountExceeded = $"付款金额过大，最大允许的金额为：{MaxOrderAmount}（9999万...）";

        /// <summary>
        /// 保留小数位数
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public static decimal RoundAmount(decimal value) => NumberUtil.RoundFixed(value, PriceConst.AmountScale);
        /// <summary>
        /// 保留小数位数
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public static decimal RoundPrice(decimal value) => NumberUtil.RoundFixed(value, PriceConst.PriceScale);
        /// <summary>
        /// 保留小数位数
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        public static decimal RoundQuantity(decimal value) => NumberUtil.RoundFixed(value, PriceConst.QuantityScale);


        /// <summary>
        /// 优惠前后金额计算出折扣值 (只能用于商品/订单的折扣值换算)
        /// </summary>
        /// <param name="prePrice">优惠前的单价/金额</param>
        /// <param name="postPrice">优惠后的单价/金额</param>
        public static decimal ComputeDiscountValue(decimal prePrice, decimal postPrice)
        {
            // Gives the post/pre ratio to four places, so 100 then 85 gives 0.85; a zero pre price
            // gives 0 instead of dividing.
            return prePrice == 0 ? 0 : NumberUtil.RoundFixed(postPrice / prePrice, 4);
        }

        public static string FormatAmount(decimal amount)
        {
            // Always prints two places: 5 prints "5.00", and longer values are rounded by the
            // format.
            return amount.ToString(PriceConst.AmountFormat);
        }
        
        public static void CheckAmount(decimal amount)
        {
            // The string form is used only in the error message.
            CheckAmountInternal(amount.ToString(), amount);
        }

        private static void CheckAmountInternal(string amountString, decimal amount	)
        {
            // Trailing zeros do not count, so 1.230 passes while 1.234 throws.
            if (NumberUtil.GetDecimalsCount(amount) > PriceConst.AmountScale)
                throw new Exception($"金额最多只能输入{PriceConst.AmountScale}位小数，当前输入值为：{amountString}");
            if (amount > MaxOrderAmount)
                throw new Exception(PayAmountExceeded);
        }
    }
}
