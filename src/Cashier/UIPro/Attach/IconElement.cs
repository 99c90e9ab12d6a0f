/*
 * Stores icon settings on any element so a template can draw one kind of icon: vector Geometry, an
 * ImageSource or a text glyph, plus a foreground brush, a font size for text icons, and a width
 * and height. None of these properties has a change callback, so each only holds a value for a
 * style or template that reads it.
 */
using System.Windows;
using System.Windows.Media;

namespace Cashier.UIPro.Attach;

/// <summary>
/// 图标拓展（支持矢量图形，图片，文字）
/// </summary>
public class IconElement
{
    public static void SetGeometry(DependencyObject element, Geometry value)
    {
        element.SetValue(GeometryProperty, value);
    }
    public static Geometry GetGeometry(DependencyObject element)
    {
        return (Geometry)element.GetValue(GeometryProperty);
    }
    public static readonly DependencyProperty GeometryProperty =
                                               DependencyProperty.RegisterAttached("Geometry", typeof(Geometry), typeof(IconElement), new PropertyMetadata(null));
    /// <summary>
    /// 图片源，支持二进制图片
    /// </summary>
    public static readonly DependencyProperty ImageSourceProperty =
           DependencyProperty.RegisterAttached("ImageSource", typeof(ImageSource), typeof(IconElement), new PropertyMetadata(null));

    public static ImageSource GetImageSource(DependencyObject obj)
    {
        return (ImageSource)obj.GetValue(ImageSourceProperty);
    }
    public static void SetImageSource(DependencyObject obj, ImageSource value)
    {
        obj.SetValue(ImageSourceProperty, value);
    }

    // Using a DependencyProperty as the backing store for IconText.  This enables animation, styling, binding, etc...
    public static readonly DependencyProperty IconTextProoerty =
        DependencyProperty.RegisterAttached("IconText", typeof(string), typeof(IconElement), new PropertyMetadata());

    /// <summary>
    /// The empty PropertyMetadata gives a default of null, so an unset IconText reads back as null.
    /// </summary>
    public static string GetIconText(DependencyObject obj)
    {
        return (string)obj.GetValue(IconTextProoerty);
    }
    public static void SetIconText(DependencyObject obj, string value)
    {
        obj.SetValue(IconTextProoerty, value);
    }


    /// <summary>
    /// One brush is built from the hex string when the class is first used, and it serves as the
    /// IconForeground default for every element that sets no brush of its own, so that one instance
    /// is shared rather than copied. ColorConverter.ConvertFromString returns object, hence the
    /// cast to Color.
    /// </summary>
    private static SolidColorBrush IconForBrush = new SolidColorBrush((Color)System.Windows.Media.ColorConverter.ConvertFromString("#666666"));
    /// <summary>
    /// 图标颜色，支持矢量图形绘制颜色，或是文字图标颜色设置
    /// </summary>
    public static readonly DependencyProperty IconForegroundProperty =
        DependencyProperty.RegisterAttached("IconForeground", typeof(Brush), typeof(IconElement), new PropertyMetadata(IconForBrush));
    public static void SetIconForeground(DependencyObject element, Brush value)
    {
        element.SetValue(IconForegroundProperty, value);
    }
    public static Brush GetIconForeground(DependencyObject element)
    {
        return (Brush)element.GetValue(IconForegroundProperty);
    }

    /// <summary>
    /// 文字图标字体大小
    /// </summary>
    public static readonly DependencyProperty IconFontSizeProperty =
    DependencyProperty.RegisterAttached("IconFontSize", typeof(double), typeof(IconElement), new PropertyMetadata(14.0));
    /// <summary>
    /// The default above is written as 14.0 because WPF requires a metadata default of the
    /// registered type double; an int literal would make registration throw.
    /// </summary>
    public static double GetIconFontSize(DependencyObject obj)
    {
        return (double)obj.GetValue(IconFontSizeProperty);
    }
    public static void SetIconFontSize(DependencyObject obj, double value)
    {
        obj.SetValue(IconFontSizeProperty, value);
    }

    /// <summary>
    /// NaN matches the unset value of FrameworkElement.Width and Height, so a template that binds
    /// these to an element's size keeps automatic sizing when no value is given.
    /// </summary>
    public static readonly DependencyProperty WidthProperty =
                    DependencyProperty.RegisterAttached("Width", typeof(double), typeof(IconElement), new PropertyMetadata(double.NaN));
    public static void SetWidth(DependencyObject element, double value)
    {
        element.SetValue(WidthProperty, value);
    }
    public static double GetWidth(DependencyObject element)
    {
        return (double)element.GetValue(WidthProperty);
    }

    public static readonly DependencyProperty HeightProperty =
               DependencyProperty.RegisterAttached("Height", typeof(double), typeof(IconElement), new PropertyMetadata(double.NaN));
    public static void SetHeight(DependencyObject element, double value)
    {
        element.SetValue(HeightProperty, value);
    }
    public static double GetHeight(DependencyObject element)
    {
        return (double)element.GetValue(HeightProperty);
    }
}
