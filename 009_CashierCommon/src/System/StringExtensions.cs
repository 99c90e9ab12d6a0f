namespace System;

public static class StringExtensions
{
    /// <summary>
    /// Extension form that can be called on a null reference; null and empty both return true.
    /// </summary>
    public static bool IsNullOrEmpty(this string str) => string.IsNullOrEmpty(str);

    /// <summary>
    /// 不为 null 且不为空字符串
    /// </summary>
    public static bool IsNotNullAndEmpty(this string str) => !string.IsNullOrEmpty(str);

    /// <summary>
    /// 金额文字按货币格式显示，如 "2.10" 为货币符号加 "2.1"；无法解析时按 0
    /// </summary>
    public static string FormatCurrency(this string money) => money.ToDecimal().FormatCurrency();

    /// <summary>
    /// 去掉输入到一半的末尾小数点后转为数值，如 "12." 为 12；空或无法解析时为 0
    /// </summary>
    public static decimal TrimTrailingDot(this string value) => (value ?? string.Empty).TrimEnd('.').ToDecimal();
}
