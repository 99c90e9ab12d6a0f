/*
 * Decides the visibility of a template section from a list of template fields and a print key name
 * passed as the parameter. The result is Visible only when at least one checked field's key maps
 * to that key; every other input collapses.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Windows;
using System.Windows.Data;
using Printer.Core.Enums;
using Printer.Main.Extensions;
using Printer.Main.Template.Models;

namespace Printer.Main.Converters;

public class TemplateFieldFilterToVisibilityToConverter: IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value == null || parameter == null)
            {
                return Visibility.Collapsed;
            }

            if (value is IEnumerable<TemplateData> list)
            {
                // This parse is case-sensitive, while ToPrintKeyType on each item's key ignores
                // case. A parameter that fails to parse collapses even if matching items exist.
                if (parameter is string keyStr && Enum.TryParse<PrintKeyType>(keyStr,out var key))
                {
                    foreach (var item in list)
                    {
                        // The first matching checked item ends the loop. An empty list falls
                        // through to Collapsed.
                        if (item.Key.ToPrintKeyType() == key && item.Checked)
                        {
                            return Visibility.Visible;
                        }
                    }
                }
              
            }
            
            return Visibility.Collapsed;
        }

        // 对应调用对象中与绑定目标属性类型相同的属性
        public object ConvertBack(object value, Type targetType,object parameter, CultureInfo culture)
        {
            // UnsetValue tells the binding engine that no value is written back to the source.
            return DependencyProperty.UnsetValue;
        }
    }
