using System;
using System.Windows.Data;

namespace Printer.Main.Views
{
    public class StringCompareConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            var str1 = value as string;
            var str2 = parameter as string;

            // A null value counts as a match for the parameter "0", so an unset choice selects the
            // option tagged "0".
            if (str1 == null && str2 == "0")
                return true;

            // Otherwise the match is an exact, case-sensitive string equality.
            return str1 == str2;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Only a checked state writes the parameter back; unchecking leaves the source as it is,
            // so the option just chosen is not overwritten. A value that is not a bool throws here.
            if ((bool)value)
            {
                return parameter;
            }
            else
            {
                return Binding.DoNothing;
            }
        }
    }
}
