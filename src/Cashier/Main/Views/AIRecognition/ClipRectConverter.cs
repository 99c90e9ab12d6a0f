/*
 * Multi-value converter that turns two doubles, a width and a height, into a Rect at the origin,
 * for example as a clip area. Only this direction works, because ConvertBack always throws.
 */
using System;
using System.Windows;
using System.Windows.Data;

namespace Cashier.Main.Views.AIRecognition
{
    public class ClipRectConverter : IMultiValueConverter
    {
        public object Convert(object[] values, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (values.Length == 2)
            {
                if (values[0] is double actualWidth && values[1] is double actualHeight)
                {
                    return new Rect(0, 0, actualWidth, actualHeight);
                }
            }
            // A wrong count or a non-double value, as with an unresolved binding, gives an empty
            // rect. For example, {120.0, 80.0} gives Rect(0,0,120,80).
            return new Rect(0, 0, 0, 0);
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
