/*
 * Maps alignment text to a VerticalAlignment, using Center as the fallback.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;

namespace Cashier.Main.Converters;

/// <summary>
/// 上/下对齐文字转为垂直对齐方式，其余居中
/// </summary>
public class LeftRightVetticalCenterConverter : IValueConverter
{
    public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
    {
        // Parsing ignores case, e.g. "top" gives Top and "BOTTOM" gives Bottom, while "Stretch",
        // null and unknown text all give Center.
        return Enum.TryParse(value?.ToString(), true, out VerticalAlignment alignment) && alignment != VerticalAlignment.Stretch
            ? alignment
            : VerticalAlignment.Center;
    }

    public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
    {
        // Returns the enum name, e.g. Bottom becomes "Bottom"; null stays null.
        return value?.ToString();
    }
}
