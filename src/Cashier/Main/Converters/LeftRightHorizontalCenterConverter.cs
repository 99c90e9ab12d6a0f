/*
 * Maps alignment text to a HorizontalAlignment, using Center as the fallback.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;

namespace Cashier.Main.Converters;

/// <summary>
/// 左/右对齐文字转为水平对齐方式，其余居中
/// </summary>
public class LeftRightHorizontalCenterConverter : IValueConverter
{
    public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
    {
        // Parsing ignores case, e.g. "left" gives Left and "RIGHT" gives Right, while "Stretch",
        // null and unknown text such as "abc" all give Center.
        return Enum.TryParse(value?.ToString(), true, out HorizontalAlignment alignment) && alignment != HorizontalAlignment.Stretch
            ? alignment
            : HorizontalAlignment.Center;
    }

    public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
    {
        // Returns the enum name, e.g. Left becomes "Left"; null stays null.
        return value?.ToString();
    }
}
