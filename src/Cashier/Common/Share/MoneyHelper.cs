using System;

namespace Cashier.Common.Share
{
    /// <summary>
    /// 金额转换工具类
    /// </summary>
    public static class MoneyHelper
    {
        /// <summary>
        /// 存储金额时保留的小数位数
        /// </summary>
        private const int DecimalPlaces = 2;

        /// <summary>
        /// 将以元为单位的金额转换为以分为单位的整数表示，并进行精度控制
        /// </summary>
        /// <param name="yuan">以元为单位的字符串金额</param>
        /// <returns>以分为单位的整数表示的金额</returns>
        /// <exception cref="ArgumentException">输入的金额为空或格式不正确</exception>
        public static Int32 YuanToFen(string yuan)
        {
            // Null, empty or whitespace input throws. TryParse without a culture uses the current
            // culture's number format.
            if (string.IsNullOrWhiteSpace(yuan))
            {
                throw new ArgumentException("输入的金额不能为空或仅包含空白字符", nameof(yuan));
            }

            if (!decimal.TryParse(yuan, out var parsedYuan))
            {
                throw new ArgumentException("输入的金额格式不正确", nameof(yuan));
            }

            return YuanToFen(parsedYuan);
        }

        public static Int32 YuanToFen(this decimal yuan)
        {
            // 乘以 100 转换为分，并进行精度控制
            var result = yuan * 100;
            // Round to whole fen, halves away from zero: 12.345
            // → 1234.5 → 1235. Results outside the Int32 range throw OverflowException.
            var roundedResult = decimal.Round(result, 0, MidpointRounding.AwayFromZero);
            return (Int32)roundedResult;
        }

        /// <summary>
        /// 将以分为单位的整数金额转换为以元为单位的字符串表示，并进行精度控制
        /// </summary>
        /// <param name="fen">以分为单位的整数金额</param>
        /// <returns>以元为单位的字符串表示的金额</returns>
        public static decimal FenToYuan(this int fen)
        {
            // 除以 100 转换为元，并进行精度控制
            decimal result = fen / 100m;
            // 1234 fen → 12.34.
            decimal roundedResult = decimal.Round(result, DecimalPlaces);
            return roundedResult;
        }
    }
}
