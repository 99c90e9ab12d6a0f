/*
 * Button subclass that adds dependency properties for a corner radius, an image, and the image's
 * placement, margin and size. Its look comes from a style keyed to this type. The class only
 * stores these values; how they are drawn is decided by that style's template.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using Cashier.UI.Controls;

namespace MiveDor.Cashier.UIPro.Controls;

public class ImageButtonEx : Button
{
    /// <summary>
    /// Corners default to a uniform radius of 8.
    /// </summary>
    public static readonly DependencyProperty CornerRadiusProperty =
        DependencyProperty.Register("CornerRadius", typeof(CornerRadius), typeof(ImageButtonEx),
            new PropertyMetadata(new CornerRadius(8)));

    public CornerRadius CornerRadius
    {
        get => (CornerRadius)GetValue(CornerRadiusProperty);
        set => SetValue(CornerRadiusProperty, value);
    }

    //NormalImage
    public static readonly DependencyProperty NormalImageProperty =
        DependencyProperty.Register("NormalImage", typeof(ImageSource), typeof(ImageButtonEx), new PropertyMetadata());

    public ImageSource NormalImage
    {
        get => (ImageSource)GetValue(NormalImageProperty);
        set => SetValue(NormalImageProperty, value);
    }

    public static readonly DependencyProperty IconPositionProperty =
        DependencyProperty.Register("IconPosition", typeof(IconPosition), typeof(ImageButtonEx),
            new PropertyMetadata(IconPosition.None));

    public IconPosition IconPosition
    {
        get => (IconPosition)GetValue(IconPositionProperty);
        set => SetValue(IconPositionProperty, value);
    }

    /// <summary>
    /// These are registered without metadata, so IconMargin defaults to a zero Thickness and
    /// IconWidth and IconHeight default to 0.
    /// </summary>
    public static readonly DependencyProperty IconMarginProperty =
        DependencyProperty.Register("IconMargin", typeof(Thickness), typeof(ImageButtonEx));

    public Thickness IconMargin
    {
        get => (Thickness)GetValue(IconMarginProperty);
        set => SetValue(IconMarginProperty, value);
    }

    //IconWidth
    public static readonly DependencyProperty IconWidthProperty =
        DependencyProperty.Register("IconWidth", typeof(double), typeof(ImageButtonEx));

    public double IconWidth
    {
        get => (double)GetValue(IconWidthProperty);
        set => SetValue(IconWidthProperty, value);
    }

    //IconHeight
    public static readonly DependencyProperty IconHeightProperty =
        DependencyProperty.Register("IconHeight", typeof(double), typeof(ImageButtonEx));

    public double IconHeight
    {
        get => (double)GetValue(IconHeightProperty);
        set => SetValue(IconHeightProperty, value);
    }


    static ImageButtonEx()
    {
        // Overriding the default style key makes WPF look for a theme style keyed by ImageButtonEx
        // instead of reusing Button's style.
        DefaultStyleKeyProperty.OverrideMetadata(typeof(ImageButtonEx),
            new FrameworkPropertyMetadata(typeof(ImageButtonEx)));
    }
}
