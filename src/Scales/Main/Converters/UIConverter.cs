/*
 * Two WPF multi-value converters for bindings. TwoParamFormatConverter turns a template containing
 * {0} and {1} into a TextBlock of Runs. Its two helpers read optional brush and font-weight slots,
 * and ProcessFormatString splits the template and appends the Runs in order.
 * TwoParamVisibleConverter returns a bound value as text, or a fallback string when that value is
 * missing. Neither converter supports converting back.
 */
using Cashier.Common.Model;

using System;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Documents;
using System.Windows.Media;

namespace Scales.Main.Converters;

public class TwoParamFormatConverter : IMultiValueConverter
{
    public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
    {
        // With fewer than three values or a null template, an empty TextBlock is returned, so the
        // target still receives an element.
        if (values == null || values.Length < 3 || values[0] == null)
        {
            return new TextBlock();
        }

        // 解析参数
        string formatStr = values[0].ToString() ?? string.Empty;       // 格式化模板
        string value0 = GetValueString(values[1]);                    // 第一个参数值
        string value1 = GetValueString(values[2]);                    // 第二个参数值
        
        // 解析可选参数
        Brush? paramBrush = TryGetBrush(values, 3);                   // 参数值画笔
        Brush? normalBrush = TryGetBrush(values, 4);                  // 普通文本画笔
        FontWeight? fontWeight0 = TryGetFontWeight(values, 5);        // 第一个参数字体粗细
        FontWeight? fontWeight1 = TryGetFontWeight(values, 6);        // 第二个参数字体粗细

        // 创建富文本结果
        TextBlock result = new TextBlock();
        // A new TextBlock is built on each call, and ProcessFormatString fills its Inlines.
        ProcessFormatString(formatStr, value0, value1, paramBrush, normalBrush, fontWeight0, fontWeight1, result);
        
        // 设置文本对齐方式和换行
        result.TextAlignment = TextAlignment.Left;
        result.TextWrapping = TextWrapping.Wrap;
        
        return result;
    }
    
    // 尝试从值数组获取Brush
    private Brush? TryGetBrush(object[] values, int index)
    {
        // Returning null when the index is past the end lets bindings supply only the first three
        // values.
        if (index >= values.Length || values[index] == null)
            return null;
            
        // 如果值已经是Brush类型
        if (values[index] is Brush brush)
            return brush;
            
        // 如果值是颜色名称字符串
        if (values[index] is string colorName && !string.IsNullOrEmpty(colorName))
        {
            try
            {
                // 尝试将颜色名称转换为Color对象
                var color = ColorConverter.ConvertFromString(colorName);
                // ColorConverter accepts a name such as "Red" or a hex form such as "#FF0000". An
                // exception from unknown text is caught, and the method falls through to return
                // null.
                if (color is Color c)
                    return new SolidColorBrush(c);
            }
            catch
            {
                // 转换失败，返回null
            }
        }
        
        return null;
    }
    
    // 尝试获取FontWeight
    private FontWeight? TryGetFontWeight(object[] values, int index)
    {
        if (index >= values.Length || values[index] == null)
            return null;
            
        // 如果值已经是FontWeight类型
        if (values[index] is FontWeight weight)
            return weight;
            
        // 如果值是字体粗细名称字符串
        if (values[index] is string weightName && !string.IsNullOrEmpty(weightName))
        {
            try
            {
                // 尝试将字体粗细名称转换为FontWeight对象
                var weightConverter = new FontWeightConverter();
                // FontWeightConverter accepts names such as "Bold". As with brushes, a conversion
                // exception is swallowed and null is returned.
                var convertedWeight = weightConverter.ConvertFromString(weightName);
                if (convertedWeight is FontWeight fw)
                    return fw;
            }
            catch
            {
                // 转换失败，返回null
            }
        }
        
        return null;
    }

    private string GetValueString(object value)
    {
        // DBNull from data rows is treated like null, so both render as empty text.
        if (value == null || value is DBNull)
            return string.Empty;
            
        return value.ToString() ?? string.Empty;
    }

    private void ProcessFormatString(
        string format,
        string value0,
        string value1,
        Brush? paramBrush,
        Brush? normalBrush,
        FontWeight? fontWeight0,
        FontWeight? fontWeight1,
        TextBlock textBlock)
    {
        // 分割格式化字符串，按照{0}进行分割
        var parts = format.Split(new[] { "{0}" }, StringSplitOptions.None);
        
        if (parts.Length == 0)
            return;
        
        // 处理第一部分 + 第一个参数 + 可能有第二部分
        if (!string.IsNullOrEmpty(parts[0]))
        {
            // 添加第一个部分
            Run normalTextRun = new Run(parts[0]);
            if (normalBrush != null)
                normalTextRun.Foreground = normalBrush;
            textBlock.Inlines.Add(normalTextRun);
        }
        
        // 添加第一个参数值
        Run param0Run = new Run(value0);
        // The value0 Run is appended in every case. When the template has no {0}, parts holds only
        // the whole template, so value0 follows it.
        if (paramBrush != null)
            param0Run.Foreground = paramBrush;
        // Weights apply only to the parameter Runs. Literal template text never receives a
        // FontWeight.
        if (fontWeight0.HasValue)
            param0Run.FontWeight = fontWeight0.Value;
        textBlock.Inlines.Add(param0Run);
        
        // 如果有第二部分，处理第二部分
        if (parts.Length >= 2)
        {
            // 分割第二部分以处理{1}
            var subParts = parts[1].Split(new[] { "{1}" }, StringSplitOptions.None);
            
            // 添加第二部分的第一段文本
            if (!string.IsNullOrEmpty(subParts[0]))
            {
                // Example: "Total {0} kg, {1} items" splits into "Total " and " kg, {1} items".
                // The second part then splits into " kg, " and " items", giving Runs Total,
                // value0, kg, value1, items.
                Run normalLeftRun = new Run(subParts[0]);
                if (normalBrush != null)
                    normalLeftRun.Foreground = normalBrush;
                textBlock.Inlines.Add(normalLeftRun);
            }
            
            // 添加第二个参数值
            Run param1Run = new Run(value1);
            if (paramBrush != null)
                param1Run.Foreground = paramBrush;
            if (fontWeight1.HasValue)
                param1Run.FontWeight = fontWeight1.Value;
            textBlock.Inlines.Add(param1Run);
            
            // 如果有第二部分的剩余文本，添加它
            if (subParts.Length > 1 && !string.IsNullOrEmpty(subParts[1]))
            {
                // Only the text up to a second {1} is rendered. Segments after a second {1}, or
                // after a second {0}, are not added.
                Run normalRightRun = new Run(subParts[1]);
                if (normalBrush != null)
                    normalRightRun.Foreground = normalBrush;
                textBlock.Inlines.Add(normalRightRun);
            }
        }
    }

    /// <summary>
    /// Throwing here means bindings using this converter must be one-way.
    /// </summary>
    public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
    {
        // 不支持反向转换
        throw new NotImplementedException("不支持反向转换");
    }
}

/// <summary>
/// Returns values[0] as text. If values[0] is null, unset or DBNull, it returns values[1] as text,
/// and with fewer than two values it returns an empty string.
/// </summary>
internal class TwoParamVisibleConverter : IMultiValueConverter
{
    public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
    {
        if (values != null && values.Length >= 2)
        {
            var value = values[0];
            var firstParam = values[1]?.ToString() ?? string.Empty;

            // UnsetValue arrives while a binding source is unresolved, so the fallback text is
            // shown in that case too.
            if (value == null || value == DependencyProperty.UnsetValue || value == DBNull.Value)
            {
                return firstParam;
            }
            else
            {
                return value.ToString();
            }
        }

        return string.Empty;
    }

    public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
    {
        throw new NotImplementedException();
    }
}
