/*
 * Three attached Brush properties for a scroll bar: the thumb fill, the track background and the
 * thumb fill under hover. Each default is built once, when the type is first used, by parsing a
 * hex colour string. That single brush is then shared by every element that has no value of its
 * own. No callbacks are registered, so the properties only hold values for whatever reads them.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace Scales.Main.Attach;

public class ScrollBarElement
{
    /// <summary>
    /// ColorConverter.ConvertFromString returns an object, so it is cast to Color before being
    /// wrapped in a SolidColorBrush.
    /// </summary>
    public static readonly DependencyProperty ThumbFillProperty =
        DependencyProperty.RegisterAttached("ThumbFill", typeof(Brush), typeof(ScrollBarElement), new PropertyMetadata(new SolidColorBrush((Color)ColorConverter.ConvertFromString("#E5ECF7"))));
    public static readonly DependencyProperty ScrollBarBackgroundProperty =
        DependencyProperty.RegisterAttached("ScrollBarBackground", typeof(Brush), typeof(ScrollBarElement), new PropertyMetadata(new SolidColorBrush((Color)ColorConverter.ConvertFromString("#FFFFFF"))));
    /// <summary>
    /// Uses the same colour string as ThumbFill, so hover looks the same as the normal thumb unless
    /// one of them is set.
    /// </summary>
    public static readonly DependencyProperty ThumbHoverFillProperty =
        DependencyProperty.RegisterAttached("ThumbHoverFill", typeof(Brush), typeof(ScrollBarElement), new PropertyMetadata(new SolidColorBrush((Color)ColorConverter.ConvertFromString("#E5ECF7"))));

    public static Brush GetThumbFill(DependencyObject obj)
    {
        return (Brush)obj.GetValue(ThumbFillProperty);
    }
    public static void SetThumbFill(DependencyObject obj, Brush value)
    {
        obj.SetValue(ThumbFillProperty, value);
    }

    public static Brush GetScrollBarBackground(DependencyObject obj)
    {
        return (Brush)obj.GetValue(ScrollBarBackgroundProperty);
    }
    public static void SetScrollBarBackground(DependencyObject obj, Brush value)
    {
        obj.SetValue(ScrollBarBackgroundProperty, value);
    }
    public static Brush GetThumbHoverFill(DependencyObject obj)
    {
        return (Brush)obj.GetValue(ThumbHoverFillProperty);
    }
    public static void SetThumbHoverFill(DependencyObject obj, Brush value)
    {
        obj.SetValue(ThumbHoverFillProperty, value);
    }
}
