/*
 * Rounds a money amount down to a coarser step and returns a tuple of the reduced amount (Item1)
 * and the removed remainder (Item2), so Item1 plus Item2 equals the input. The three methods
 * differ only in the step: whole units, tenths, or halves.
 */
using System;

namespace Cashier.Common
{
    public class MaLing
    {
        /// <summary>
        /// 抹零精确到角
        /// </summary>
        /// <param name="amount"></param>
        /// <returns></returns>
        //newActualTotalAmount, differenceVale
        public static Tuple<decimal, decimal> MaLingJiao(decimal amount)
        {
            decimal newActualTotalAmount = 0, differenceVale = 0;
            // Truncate cuts toward zero, so the whole fraction is removed: 12.37 gives (12, 0.37)
            // and -12.37 gives (-12, -0.37).
            var tempActualTotalAmount = amount - Math.Truncate(amount);
            newActualTotalAmount = amount - tempActualTotalAmount;
            differenceVale = tempActualTotalAmount;
            return Tuple.Create(newActualTotalAmount, differenceVale);
        }

        /// <summary>
        /// 抹零精确到分
        /// </summary>
        /// <param name="amount"></param>
        /// <returns></returns>
        public static Tuple<decimal, decimal> MaLingFen(decimal amount)
        {
            decimal newActualTotalAmount = 0, differenceVale = 0;
            // Floors to one decimal place: 12.37 becomes 123.7, floors to 123, giving (12.3,
            // 0.07); for -12.37 the floor goes down to -12.4, leaving 0.03.
            var roundedAmount = Math.Floor(amount * 10) / 10;
            var tempActualTotalAmount = amount - roundedAmount;
            newActualTotalAmount =roundedAmount;
            differenceVale = tempActualTotalAmount;
            return Tuple.Create(newActualTotalAmount, differenceVale);

        }

        /// <summary>
        /// 抹零精确到0.5角
        /// </summary>
        /// <param name="amount"></param>
        /// <returns></returns>
        public static Tuple<decimal, decimal> MaLingJiaoHalf(decimal amount)
        {
            decimal newActualTotalAmount = 0, differenceVale = 0;
            // Floors to a multiple of 0.5: 12.8 doubles to 25.6, floors to 25, giving (12.5, 0.3);
            // 12.37 gives (12, 0.37).
            var roundedAmount = Math.Floor(amount*2) / 2;
            var tempActualTotalAmount = amount - roundedAmount;
            newActualTotalAmount = roundedAmount;
            differenceVale = tempActualTotalAmount;
            return Tuple.Create(newActualTotalAmount, differenceVale);

        }

    }
}
