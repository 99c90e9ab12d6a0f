/*
 * Static regex checks for keypad text. They cover strings of digits and points, decimals with at
 * most two places, money amounts, digit-only strings and 11-digit mobile numbers.
 */
using System.Text.RegularExpressions;

namespace Cashier.UIPro.Controls;
public class ValidatorHelper
{
    /// <summary>
    /// 判断输入的是否是数字(整数、小数)
    /// </summary>
    /// <param name="strNumber"></param>
    /// <returns></returns>
    internal static bool IsDecimal2(string strNumber)
    {
        return Regex.IsMatch(strNumber, @"^[0-9\.]+$");
    }

    /// <summary>
    /// 判断输入的是否是小数(最多两位小数)
    /// </summary>
    /// <param name="strNumber"></param>
    /// <returns></returns>
    internal static bool ValidateDecimal(string strNumber)
    {
        // The integer part is 0, or up to six digits with no leading zero, and a bare trailing
        // point is allowed. So "123456.7" and "12." pass, while "1234567" and "01" fail.
        return Regex.IsMatch(strNumber, @"^([1-9]\d{0,5}|0)([.]?|(\.\d{1,2})?)$");
    }

    /// <summary>
    /// 是否是合法金额（非负，最多两位小数），如 10.11
    /// </summary>
    public static bool IsValidAmount(string source)
    {
        if (string.IsNullOrWhiteSpace(source)) return false;
        return Regex.IsMatch(source, @"^[0-9]+(\.[0-9]{1,2})?$");
    }

    /// <summary>
    /// 是否只由数字组成
    /// </summary>
    public static bool IsPureNumber(string source)
    {
        if (string.IsNullOrEmpty(source)) return false;
        return Regex.IsMatch(source, @"^[0-9]+$");
    }

    public static bool IsMobile(string source)
    {
        if (string.IsNullOrWhiteSpace(source)) return false;
        // Exactly 11 digits: a 1, then a digit from 3 to 9, then nine more digits.
        return Regex.IsMatch(source, @"^[1]([3-9])[0-9]{9}$", RegexOptions.IgnoreCase);
    }

}
