/*
 * Attached brushes that carry scroll bar colours for styles to read: a thumb fill, a thumb fill
 * while hovered, and a bar background. None has a change callback. Each default brush is built
 * once from a hex string at registration and is shared by every element that sets no brush of its
 * own.
 */
using System.Windows;
using System.Windows.Media;

namespace Cashier.UIPro.Attach;

/// <summary>
/// 滚动条附加属性
/// </summary>
public class ScrollBarElement
{
    /// <summary>
    /// 滚动条滑块色值
    /// </summary>
    public static readonly DependencyProperty ThumbFillProperty =
                   DependencyProperty.RegisterAttached("ThumbFill", typeof(Brush), typeof(ScrollBarElement), new PropertyMetadata(new SolidColorBrush((Color)System.Windows.Media.ColorConverter.ConvertFromString("#E5ECF7"))));
    /// <summary>
    /// Returns the effective value, so a brush set by a style or binding comes back in place of the
    /// default.
    /// </summary>
    public static Brush GetThumbFill(DependencyObject obj)
    {
        return (Brush)obj.GetValue(ThumbFillProperty);
    }
    public static void SetThumbFill(DependencyObject obj, Brush value)
    {
        obj.SetValue(ThumbFillProperty, value);
    }

    /// <summary>
    /// 滚动条颜色
    /// </summary>
    public static readonly DependencyProperty ScrollBarBackgroundProperty =
        DependencyProperty.RegisterAttached("ScrollBarBackground", typeof(Brush), typeof(ScrollBarElement), new PropertyMetadata(new SolidColorBrush((Color)System.Windows.Media.ColorConverter.ConvertFromString("#FFFFFF"))));
    /// <summary>
    /// ColorConverter.ConvertFromString returns object, which is why each default is cast to Color
    /// before its brush is made.
    /// </summary>
    public static Brush GetScrollBarBackground(DependencyObject obj)
    {
        return (Brush)obj.GetValue(ScrollBarBackgroundProperty);
    }
    public static void SetScrollBarBackground(DependencyObject obj, Brush value)
    {
        obj.SetValue(ScrollBarBackgroundProperty, value);
    }

    /// <summary>
    /// 滚动条滑块激活色值
    /// </summary>
    public static readonly DependencyProperty ThumbHoverFillProperty =
        DependencyProperty.RegisterAttached("ThumbHoverFill", typeof(Brush), typeof(ScrollBarElement), new PropertyMetadata(new SolidColorBrush((Color)System.Windows.Media.ColorConverter.ConvertFromString("#E5ECF7"))));
    public static Brush GetThumbHoverFill(DependencyObject obj)
    {
        return (Brush)obj.GetValue(ThumbHoverFillProperty);
    }
    public static void SetThumbHoverFill(DependencyObject obj, Brush value)
    {
        obj.SetValue(ThumbHoverFillProperty, value);
    }
}
