/*
 * Shows an element only when the bound value's text matches the converter parameter, which may
 * list several accepted values separated by commas. It is one-way, so ConvertBack throws.
 */
using System.Linq;
using System.Windows;
using System;
using System.Globalization;
using System.Windows.Data;

namespace Printer.Main.Converters;

public class StringEquelsVisibilityConverter : IValueConverter
{
    public object Convert(object value, Type targetType, object parameter,
        CultureInfo culture)
    {
        // If either side is null, this is a reference comparison: both null gives Visible, and
        // only one null gives Collapsed.
        if (value == null || parameter == null)
        {
            return value == parameter ? Visibility.Visible : Visibility.Collapsed;
        }

        var parameterStr = parameter.ToString();

        // 如果参数包含逗号，则表示多个值
        if (parameterStr.Contains(','))
        {
            var values = parameterStr.Split(',');
            // Each listed value is trimmed, but the bound value is not. For example, parameter "1,
            // 2" with value 2 gives "2" == "2", so the result is Visible.
            return values.Any(v => v.Trim() == value.ToString()) ? Visibility.Visible : Visibility.Collapsed;
        }
        else
        {
            // With no comma, the text is compared exactly and without trimming, so "1 " does not
            // match 1.
            return value.ToString() == parameter.ToString() ? Visibility.Visible : Visibility.Collapsed;
        }


    }

    public object ConvertBack(object value, Type targetType, object parameter,
        CultureInfo culture)
    {
        throw new NotSupportedException();
    }
}
