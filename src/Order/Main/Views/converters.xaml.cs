/*
 * Two WPF value converters. One binds booleans to an enum by comparing names, and the other maps
 * string emptiness to visibility.
 */
using System.Globalization;
using System.Windows;
using System.Windows.Data;

namespace Order.Main.Views;


public class EnumToBooleanConverter : IValueConverter
{
	public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
	{
		if (value == null || parameter == null)
			return false;
		// Compares string forms, so an enum value whose name equals the parameter text gives true.
		return value.ToString().Equals(parameter.ToString());
	}

	public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
	{
		// Only true writes back, parsing the parameter as the target enum. False returns
		// DoNothing, so unchecking leaves the source unchanged.
		if (value is true)
			return Enum.Parse(targetType, parameter.ToString());
		return Binding.DoNothing;
	}
}
public class StringNullOrEmptyToVisibilityConverter : IValueConverter
{
	public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
	{
		var isNullOrEmpty = string.IsNullOrEmpty(value as string);
		// A parameter of "Invert", in any case, flips the result. Normally empty text gives
		// Visible; inverted, it gives Collapsed.
		var isInverted = parameter is string paramStr && paramStr.Equals("Invert", StringComparison.OrdinalIgnoreCase);
		return (isInverted ? !isNullOrEmpty : isNullOrEmpty) ? Visibility.Visible : Visibility.Collapsed;
	}

	public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
	{
		throw new NotSupportedException();
	}
}
