/*
 * Gathers the attached properties an icon-bearing template can read from its templated element: a
 * vector Geometry or an ImageSource for the picture, text as another option, and size, foreground
 * brush, margin, alignment and font size. Each property is registered with IconElement as owner,
 * so names such as Width or Foreground here are separate from the element's own FrameworkElement
 * properties of the same name. The static Get/Set pairs are the accessors XAML needs to write
 * IconElement.Name on any DependencyObject. No property has a change callback, so setting one only
 * stores the value.
 */
using System.Windows;
using System.Windows.Media;

namespace Product.Controls.Attach
{
    //http://www.iconfont.cn/
    public class IconElement
    {
        /// <summary>
        /// Null by default, so a template bound to it has no path to draw until one is set.
        /// </summary>
        public static readonly DependencyProperty GeometryProperty =
DependencyProperty.RegisterAttached("Geometry", typeof(Geometry), typeof(IconElement), new PropertyMetadata(null));

        /// <summary>
        /// Empty metadata gives a null image source for elements that never set one.
        /// </summary>
        public static readonly DependencyProperty ShowIconProperty =
                           DependencyProperty.RegisterAttached("ShowIcon", typeof(ImageSource), typeof(IconElement), new PropertyMetadata());


        public static void SetGeometry(DependencyObject element, Geometry value)
        {
            element.SetValue(GeometryProperty, value);
        }

        public static Geometry GetGeometry(DependencyObject element)
        {
            return (Geometry)element.GetValue(GeometryProperty);
        }

        public static ImageSource GetShowIcon(DependencyObject obj)
        {
            return (ImageSource)obj.GetValue(ShowIconProperty);
        }

        public static void SetShowIcon(DependencyObject obj, ImageSource value)
        {
            obj.SetValue(ShowIconProperty, value);
        }

        #region 大小
        /// <summary>
        /// 宽度
        /// </summary>
        public static readonly DependencyProperty WidthProperty =
DependencyProperty.RegisterAttached("Width", typeof(double), typeof(IconElement), new PropertyMetadata(double.NaN));

        /// <summary>
        /// 高度
        /// </summary>
        public static readonly DependencyProperty HeightProperty =
DependencyProperty.RegisterAttached("Height", typeof(double), typeof(IconElement), new PropertyMetadata(double.NaN));


        /// <summary>
        /// Width and Height default to NaN, which WPF layout reads as Auto when the value is bound
        /// to an element's Width or Height, so the icon sizes itself until a number is set.
        /// </summary>
        public static void SetWidth(DependencyObject element, double value)
        {
            element.SetValue(WidthProperty, value);
        }

        public static double GetWidth(DependencyObject element)
        {
            return (double)element.GetValue(WidthProperty);
        }


        public static void SetHeight(DependencyObject element, double value)
        {
            element.SetValue(HeightProperty, value);
        }

        public static double GetHeight(DependencyObject element)
        {
            return (double)element.GetValue(HeightProperty);
        }
        #endregion

        #region 适用于icon 的属性

        /// <summary>
        /// 填充颜色
        /// </summary>
        public static readonly DependencyProperty ForegroundProperty =
        DependencyProperty.RegisterAttached("Foreground", typeof(Brush), typeof(IconElement), new PropertyMetadata(null));

        /// <summary>
        /// 外部边距
        /// </summary>
        public static readonly DependencyProperty ImageMarginProperty =
            DependencyProperty.RegisterAttached("ImageMargin", typeof(Thickness), typeof(IconElement), new FrameworkPropertyMetadata(new Thickness(), FrameworkPropertyMetadataOptions.Inherits));

        /// <summary>
        /// 水平对齐
        /// </summary>
        public static readonly DependencyProperty HorizontalAlignmentProperty =
            DependencyProperty.RegisterAttached("HorizontalAlignment", typeof(HorizontalAlignment), typeof(IconElement), new PropertyMetadata(HorizontalAlignment.Center));


        /// <summary>
        /// 垂直对齐
        /// </summary>
        public static readonly DependencyProperty VerticalAlignmentProperty =
            DependencyProperty.RegisterAttached("VerticalAlignment", typeof(VerticalAlignment), typeof(IconElement), new PropertyMetadata(VerticalAlignment.Center));


        /// <summary>
        /// Foreground defaults to null, so a template bound to it gets no brush unless the element
        /// sets one.
        /// </summary>
        public static void SetForeground(DependencyObject element, Brush value)
        {
            element.SetValue(ForegroundProperty, value);
        }

        public static Brush GetForeground(DependencyObject element)
        {
            return (Brush)element.GetValue(ForegroundProperty);
        }

        /// <summary>
        /// ImageMargin is the only property here registered with the Inherits option: set on a
        /// container, it flows down to descendants that have no value of their own. It defaults to
        /// a zero Thickness.
        /// </summary>
        public static void SetImageMargin(DependencyObject element, Thickness value)
        {
            element.SetValue(ImageMarginProperty, value);
        }

        public static Thickness GetImageMargin(DependencyObject element)
        {
            return (Thickness)element.GetValue(ImageMarginProperty);
        }

        /// <summary>
        /// Both alignment properties default to Center, so an icon is centred in its slot on each
        /// axis until set otherwise.
        /// </summary>
        public static void SetHorizontalAlignment(DependencyObject element, HorizontalAlignment value)
        {
            element.SetValue(HorizontalAlignmentProperty, value);
        }

        public static HorizontalAlignment GetHorizontalAlignment(DependencyObject element)
        {
            return (HorizontalAlignment)element.GetValue(HorizontalAlignmentProperty);
        }

        public static void SetVerticalAlignment(DependencyObject element, VerticalAlignment value)
        {
            element.SetValue(VerticalAlignmentProperty, value);
        }

        public static VerticalAlignment GetVerticalAlignment(DependencyObject element)
        {
            return (VerticalAlignment)element.GetValue(VerticalAlignmentProperty);
        }
        #endregion

        /// <summary>
        /// 字体 款式 粗细 代替上面的image
        /// </summary>
        public static readonly DependencyProperty IconTextProoerty =DependencyProperty.RegisterAttached("IconText", typeof(string), typeof(IconElement), new PropertyMetadata());
        /// <summary>
        /// IconText is read and written through the field IconTextProoerty, while the name given to
        /// the property system, and used by XAML, is IconText. It has no default, so it is null
        /// until set.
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
        /// 字体大小
        /// </summary>
        public static readonly DependencyProperty FontSizeProperty = DependencyProperty.RegisterAttached("FontSize", typeof(double), typeof(IconElement), new PropertyMetadata(14.00));
        /// <summary>
        /// Defaults to 14 device-independent units. Because IconElement owns it and it has no
        /// Inherits option, it does not follow the element's own inherited FontSize.
        /// </summary>
        public static double GetFontSize(DependencyObject obj)
        {
            return (double)obj.GetValue(FontSizeProperty);
        }

        public static void SetFontSize(DependencyObject obj, double value)
        {
            obj.SetValue(FontSizeProperty, value);
        }


    }
}
