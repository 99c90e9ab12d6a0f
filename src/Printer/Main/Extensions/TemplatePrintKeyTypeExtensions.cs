/*
 * Converts template key strings into the receipt print-key enum or the label print-key enum. Both
 * conversions follow the same steps: empty input gives Unknown, then a case-insensitive parse is
 * tried, and anything that fails to parse gives Unknown.
 */
using Cashier.UIPro;
using Printer.Core.Enums;
using System;

namespace Printer.Main.Extensions
{
    public static class TemplatePrintKeyTypeExtensions
    {
        /// <summary>
        /// 将字符串转换为PrintKeyType枚举
        /// </summary>
        /// <param name="key">字符串键</param>
        /// <returns>对应的枚举值</returns>
        public static PrintKeyType ToPrintKeyType(this string key)
        {
            if (string.IsNullOrEmpty(key))
                return PrintKeyType.Unknown;

            // 尝试直接解析
            if (Enum.TryParse(key, true, out PrintKeyType result))
                return result;

            return PrintKeyType.Unknown;
        }

        /// <summary>
        /// 将字符串转换为LabelPrintKeyType枚举
        /// </summary>
        /// <param name="key">字符串键</param>
        /// <returns>对应的枚举值</returns>
        public static LabelPrintKeyType ToLabelPrintKeyType(this string key)
        {
            if (string.IsNullOrEmpty(key))
                return LabelPrintKeyType.Unknown;

            // 尝试直接解析
            if (Enum.TryParse(key, true, out LabelPrintKeyType result))
                return result;

            return LabelPrintKeyType.Unknown;
        }
    }
}
