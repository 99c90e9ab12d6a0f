/*
 * Converts a bound value to a bool telling the view to fall back to the default image.
 */
using System;
using System.Globalization;
using System.Windows.Data;

namespace Cashier.Main.Converters;

/// <summary>
/// 商品没有图片地址时为 true（显示默认图片）
/// </summary>
public class IsDefaultImageConverter : IValueConverter
{
    public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
    {
        // Null, empty or whitespace-only text, including an object whose ToString returns blank,
        // gives true; any other text gives false.
        return string.IsNullOrWhiteSpace(value?.ToString());
    }

    public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
    {
        // DoNothing leaves the source unchanged in a two-way binding.
        return Binding.DoNothing;
    }
}
