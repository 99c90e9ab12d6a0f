/*
 * A WPF one-way binding converter that shows a decimal, a numeric string or another convertible
 * value as currency text. It uses the FormatCurrency extension to do the formatting. Null input,
 * an unsupported type or any exception gives FallbackValue.
 */
using System;
using System.Globalization;
using System.Windows.Data;
using Cashier.Common.Extens;

namespace Cashier.Common.Converters
{
    /// <summary>
    /// The attribute only declares the source and target types to tools. It does not limit what
    /// Convert accepts.
    /// </summary>
    [ValueConversion(typeof(object), typeof(string))]
    public class CurrencyFormatConverter : IValueConverter
    {
        /// <summary>
        /// 是否处理字符串类型（默认：true）
        /// </summary>
        public bool HandleStringType { get; set; } = true;

        /// <summary>
        /// 转换失败时的返回值（默认：string.Empty）
        /// </summary>
        public string FallbackValue { get; set; } = string.Empty;
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value == null)
            {
                return FallbackValue;
            }

            try
            {
                // 直接处理 decimal 类型
                if (value is decimal)
                {
                    // A decimal goes straight to the decimal FormatCurrency overload without any
                    // culture conversion.
                    decimal decimalValue = (decimal)value;
                    return decimalValue.FormatCurrency();
                }

                // 处理字符串类型
                if (HandleStringType && value is string stringValue)
                {
                    // Strings are checked before the IConvertible branch, because a string is also
                    // IConvertible. When HandleStringType is false, a string such as "12.5" falls
                    // through and is parsed with the binding's culture.
                    return StringExtensions.FormatCurrency(stringValue);
                }

                // 处理其他数值类型（int, double 等）
                if (value is IConvertible)
                {
                    // Uses the binding culture when converting. A bool becomes 1 or 0. A DateTime
                    // throws InvalidCastException, which the catch turns into FallbackValue.
                    decimal convertedValue = System.Convert.ToDecimal(value, culture);
                    return convertedValue.FormatCurrency();
                }

                // 其他类型返回 FallbackValue
                return FallbackValue;
            }
            catch
            {
                // The bare catch also covers exceptions thrown inside FormatCurrency itself.
                return FallbackValue; // 捕获所有异常并返回 FallbackValue
            }
        }

        // 不支持反向转换
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Bindings that try to write back through this converter get this exception.
            throw new NotSupportedException("反向转换不支持");
        }
    }
}
