/*
 * A WPF multi-binding converter that gives Visible only when none of its bound values blocks it,
 * and Collapsed otherwise. A bound value blocks it if it is null, unset, or a Visibility other
 * than Visible.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;

namespace Cashier.Common.Converters
{
    public class VisibilityAndConverter : IMultiValueConverter
    {
        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            // A binding with no values collapses rather than showing.
            if (values == null || values.Length == 0)
            {
                return Visibility.Collapsed;
            }

            foreach (var value in values)
            {
                // Collapses while any source binding has not yet resolved (UnsetValue) or is null.
                if (value == DependencyProperty.UnsetValue || value == null)
                {
                    return Visibility.Collapsed;
                }

                // Both Hidden and Collapsed inputs give Collapsed. A value that is not a
                // Visibility, such as a bool false, does not block the result.
                if (value is Visibility visibility && visibility != Visibility.Visible)
                {
                    return Visibility.Collapsed;
                }
            }

            return Visibility.Visible;
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
