/*
 * Value converter that reduces any payment-type name containing SharePayTypeName to that label
 * alone, dropping extra parts such as a tail number.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;

namespace Order.Main.Views
{
    /// <summary>
    /// 分享付 取消尾号
    /// </summary>
    public class SharePayTypeNameConvert : IValueConverter
    {
        private const string SharePayTypeName = "分享付"; //支付宝|分享付|1234 支付宝分享付 截取分享付

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value is string text)
            {
                if (text.Contains(SharePayTypeName))
                {
                    return SharePayTypeName;
                }
            }
            // Strings without the label, non-string values and null are all returned unchanged.
            return value;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // One-way only: any binding that writes back through this converter throws.
            throw new NotImplementedException();
        }
    }
}
