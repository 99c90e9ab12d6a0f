/*
 * Regex checks on raw input text; null or empty text fails every check before any pattern runs.
 */
using System.Text.RegularExpressions;

namespace Product.Infrastructure.Utils
{
    /// <summary>
    /// 输入校验
    /// </summary>
    public static class ValidatorHelper
    {
        /// <summary>
        /// 非负小数（输入中允许以小数点结尾，如 "12."）
        /// </summary>
        public static bool ValidateDecimal(string text)
        {
            // No sign or leading dot is accepted: "12." and "0.5" pass, "-1" and ".5" fail.
            return !string.IsNullOrEmpty(text) && Regex.IsMatch(text, @"^\d+(\.\d*)?$");
        }

        /// <summary>
        /// 非负小数，最多两位小数
        /// </summary>
        public static bool IsDecimal2(string text)
        {
            // \d{0,2} lets "12." and "3.14" pass but rejects "3.141".
            return !string.IsNullOrEmpty(text) && Regex.IsMatch(text, @"^\d+(\.\d{0,2})?$");
        }

        /// <summary>
        /// 是否包含汉字
        /// </summary>
        public static bool hasChinese(string text)
        {
            // One matching character anywhere in the text is enough.
            return !string.IsNullOrEmpty(text) && Regex.IsMatch(text, @"[\u4e00-\u9fa5]");
        }
    }
}
