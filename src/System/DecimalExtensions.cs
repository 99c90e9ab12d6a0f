namespace System;

public static class DecimalExtensions
{
    /// <summary>
    /// 金额四舍五入到两位小数，如 1.005 为 1.01
    /// </summary>
    public static decimal Round2Money(this decimal value) => Math.Round(value, 2, MidpointRounding.AwayFromZero);

    /// <summary>
    /// 去掉小数末尾的 0，如 2.50 为 2.5，3.00 为 3
    /// </summary>
    public static decimal RemoveLastZero(this decimal value) => value / 1.0000000000000000000000000000m;

    /// <summary>
    /// 四舍五入到指定位数的小数，如 (1234.5678, 2) 为 1234.57
    /// </summary>
    public static decimal ScaleByDigits(this decimal value, int digits) => Math.Round(value, digits, MidpointRounding.AwayFromZero);
}
