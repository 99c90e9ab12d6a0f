/*
 * WPF binding converter that shows an element only when the bound value is the offline-code
 * pay-method string; any other value, including null or a non-string, collapses it.
 */
using System.Globalization;
using System.Windows;
using System.Windows.Data;

namespace Cashier.Main.Converters
{
    public class OfflineCodeToVisibilityConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // 检查是否为字符串且等于"离线码支付"
            if (value is string payCode  && 
                "离线码支付".Equals(payCode))
            {
                return Visibility.Visible;
            }
            return Visibility.Collapsed;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // One-way only; binding back always throws.
            throw new NotSupportedException();
        }
    }
}
