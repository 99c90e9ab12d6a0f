using Cashier.Common.Model;
using System.Globalization;
using System.Windows;
using System.Windows.Data;

namespace Cashier.Main.Views.NavigationBar;

internal class DraveRioToVisibilityConverter : IValueConverter
{
    /// <summary>
    /// Only MenuType.DraveRio gives Visible; any other value, a null or another type gives
    /// Collapsed.
    /// </summary>
    public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
    {
        if (value is MenuType)
        {
            MenuType mt = (MenuType)value;
            if (mt == MenuType.DraveRio)
            {
                return Visibility.Visible;
            }
        }
        return Visibility.Collapsed;
    }

    /// <summary>
    /// One-way only: binding back throws.
    /// </summary>
    public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
    {
        throw new NotSupportedException();
    }
}
