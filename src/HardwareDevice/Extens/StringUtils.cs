/*
 * Lenient conversions that return 0 instead of throwing on null or unparsable text, parsing with
 * the invariant culture so '.' is the decimal separator.
 */
using System.Globalization;
using System.Text.RegularExpressions;

namespace HardwareDevice.Extens;

internal static class StringUtils
{
    /// <summary>
    /// 字符串转decimal，无法转换时返回0
    /// </summary>
    public static decimal GetDecimal(this string value)
    {
        return decimal.TryParse(value?.Trim(), NumberStyles.Number, CultureInfo.InvariantCulture, out var result) ? result : 0m;
    }

    /// <summary>
    /// 字符串转int，无法转换时返回0
    /// </summary>
    public static int GetInt(this string value)
    {
        return int.TryParse(value?.Trim(), NumberStyles.Integer, CultureInfo.InvariantCulture, out var result) ? result : 0;
    }

    /// <summary>
    /// decimal取整数部分
    /// </summary>
    public static int GetInt(this decimal value)
    {
        // The cast truncates toward zero, so -1.9 gives -1.
        return (int)value;
    }

    /// <summary>
    /// 是否为重量数字（忽略空格，逗号视为小数点），如 " 01,250"
    /// </summary>
    public static bool IsRightWeightMatch(this string value)
    {
        // Example: " 01,250" becomes "01.250" and matches, while "1." or "1,2,3" does not.
        return value != null && Regex.IsMatch(value.Replace(" ", string.Empty).Replace(",", "."), @"^[+-]?\d+(\.\d+)?$");
    }
}
