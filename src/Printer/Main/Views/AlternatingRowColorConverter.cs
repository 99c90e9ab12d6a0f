/*
 * One-way WPF converter that turns a row index into a background brush, alternating between a
 * light blue tint and white.
 */
using System;
using System.Globalization;
using System.Windows.Data;
using System.Windows.Media;

namespace Printer.Main.Views
{
    public class AlternatingRowColorConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // The value must be a boxed int or this cast throws; for example 3 % 2 = 1 gives light
            // blue, and 4 % 2 = 0 gives white.
            if ((int)value % 2 != 0)
            {
                return new SolidColorBrush(Color.FromArgb(255, 248, 251, 255)); // 奇数行浅蓝色
            }
            else
            {
                return new SolidColorBrush(Color.FromArgb(255, 255, 255, 255)); // 偶数行白色
            }
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
