/*
 * Declares attached properties that let any element carry placeholder and icon styling values (a
 * placeholder brush, icon size, geometry, image, text, foreground and font size) for styles and
 * templates to read. BrushElement and IconElement each register their own properties with
 * themselves as owner. Each one exposes the static Get/Set pair that WPF needs to resolve
 * attached-property syntax in XAML. Every getter returns the value set on the element, or the
 * registered default when none is set.
 */
using System.Windows;
using System.Windows.Media;

namespace Cashier.UI.Controls.AttachProperties
{
    /// <summary>
    /// Has only static members and exists to own two attached properties.
    /// </summary>
    public class BrushElement
    {
        /// <summary>
        /// Registered without the inheritance flag, so an element that never sets it reads
        /// Brushes.Gray rather than its parent's value.
        /// </summary>
        public static readonly DependencyProperty PlaceholderForgroundProperty =
            DependencyProperty.RegisterAttached("PlaceholderForground", typeof(Brush), typeof(BrushElement), new PropertyMetadata(Brushes.Gray));

        public static Brush GetPlaceholderForground(DependencyObject obj)
        {
            // WPF rejects non-Brush values at SetValue time, so this cast only meets a Brush or
            // null.
            return (Brush)obj.GetValue(PlaceholderForgroundProperty);
        }

        public static void SetPlaceholderForground(DependencyObject obj, Brush value)
        {
            obj.SetValue(PlaceholderForgroundProperty, value);
        }

        /// <summary>
        /// The default is written as 16.0 because metadata defaults must match the registered
        /// double type exactly; an int literal 16 would make registration throw.
        /// </summary>
        public static readonly DependencyProperty IconSizeProperty =
           DependencyProperty.RegisterAttached("IconSize", typeof(double), typeof(BrushElement), new PropertyMetadata(16.0));

        public static double GetIconSize(DependencyObject obj)
        {
            return (double)obj.GetValue(IconSizeProperty);
        }

        public static void SetIconSize(DependencyObject obj, double value)
        {
            obj.SetValue(IconSizeProperty, value);
        }
    }

    /// <summary> 图标元素 </summary>
    public class IconElement
    {
        /// <summary>
        /// A null default means an element has no geometry until one is set on it.
        /// </summary>
        public static readonly DependencyProperty GeometryProperty =
           DependencyProperty.RegisterAttached("Geometry", typeof(Geometry), typeof(IconElement), new PropertyMetadata(null));

        public static void SetGeometry(DependencyObject element, Geometry value)
        {
            element.SetValue(GeometryProperty, value);
        }

        public static Geometry GetGeometry(DependencyObject element)
        {
            return (Geometry)element.GetValue(GeometryProperty);
        }

        /// <summary>
        /// The empty PropertyMetadata leaves the default as null for this reference type.
        /// </summary>
        public static readonly DependencyProperty ImageSourceProperty =
           DependencyProperty.RegisterAttached("ImageSource", typeof(ImageSource), typeof(IconElement), new PropertyMetadata());

        public static ImageSource GetImageSource(DependencyObject obj)
        {
            return (ImageSource)obj.GetValue(ImageSourceProperty);
        }

        public static void SetImageSource(DependencyObject obj, ImageSource value)
        {
            obj.SetValue(ImageSourceProperty, value);
        }

        public static readonly DependencyProperty IconTextProoerty =
           DependencyProperty.RegisterAttached("IconText", typeof(string), typeof(IconElement), new PropertyMetadata());

        public static string GetIconText(DependencyObject obj)
        {
            return (string)obj.GetValue(IconTextProoerty);
        }

        public static void SetIconText(DependencyObject obj, string value)
        {
            obj.SetValue(IconTextProoerty, value);
        }

        /// <summary>
        /// The hex string is parsed once, when the class is initialized. That single brush object
        /// then becomes the default for every element that reads IconForeground without setting it.
        /// </summary>
        private static SolidColorBrush IconForBrush = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#666666"));
        /// <summary> 图标前景色 </summary>
        public static readonly DependencyProperty IconForegroundProperty =
            DependencyProperty.RegisterAttached("IconForeground", typeof(Brush), typeof(IconElement), new PropertyMetadata(IconForBrush));

        /// <summary> 设置图标前景色 </summary>
        /// <param name="element"></param>
        /// <param name="value"></param>
        public static void SetIconForeground(DependencyObject element, Brush value)
        {
            element.SetValue(IconForegroundProperty, value);
        }

        /// <summary> 获取图标前景色 </summary>
        /// <param name="element"></param>
        /// <returns></returns>
        public static Brush GetIconForeground(DependencyObject element)
        {
            return (Brush)element.GetValue(IconForegroundProperty);
        }

        /// <summary> 图标字体大小 </summary>
        public static readonly DependencyProperty IconFontSizeProperty =
            DependencyProperty.RegisterAttached("IconFontSize", typeof(double), typeof(IconElement), new PropertyMetadata(14.0));

        /// <summary>
        /// An unset element reads 14.0 here. This is separate from BrushElement's IconSize, which
        /// has its own owner and a default of 16.0.
        /// </summary>
        public static double GetIconFontSize(DependencyObject obj)
        {
            return (double)obj.GetValue(IconFontSizeProperty);
        }

        public static void SetIconFontSize(DependencyObject obj, double value)
        {
            obj.SetValue(IconFontSizeProperty, value);
        }
    }
}
