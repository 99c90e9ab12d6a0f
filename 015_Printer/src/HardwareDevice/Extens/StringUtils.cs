using System.Globalization;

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
}
