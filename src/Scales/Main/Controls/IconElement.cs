/*
 * Declares attached properties that let any element carry icon data: a path Geometry, an
 * ImageSource, an icon text string, a foreground brush and a font size. The class has no logic
 * beyond storing these values. Each property is read and written through a static Get/Set pair,
 * which the XAML parser uses for IconElement.Name syntax, and templates read the values through
 * bindings.
 */
using System.Windows;
using System.Windows.Media;

namespace Scales.Main.Controls
{
    /// <summary>
    /// Every member is static, so instances are never needed. All properties use plain
    /// PropertyMetadata without the Inherits flag, so values do not flow down the element tree and
    /// each element must set its own.
    /// </summary>
    public class IconElement
    {
        #region DependencyProperty

        /// <summary>
        /// icon路径DependencyProperty
        /// </summary>
        public static readonly DependencyProperty GeometryProperty = DependencyProperty.RegisterAttached("Geometry", typeof(Geometry), typeof(IconElement), new PropertyMetadata(null));

        /// <summary>
        /// 设置图标路径
        /// </summary>
        public static void SetGeometry(DependencyObject element,Geometry value)
        {
            element.SetValue(GeometryProperty, value);
        }

        /// <summary>
        /// 获取图标路径
        /// </summary>
        public static Geometry GetGeometry(DependencyObject element)
        {
            return (Geometry)element.GetValue(GeometryProperty);
        }


        /// <summary>
        /// 图标图片DependencyProperty
        /// </summary> 
        public static readonly DependencyProperty ImageSourceProperty = DependencyProperty.RegisterAttached("ImageSource", typeof(ImageSource), typeof(IconElement), new PropertyMetadata(null));

        /// <summary>
        /// 获取图标图片
        /// </summary>
        public static ImageSource GetImageSource(DependencyObject obj)
        {
            return (ImageSource)obj.GetValue(ImageSourceProperty);
        }

        /// <summary>
        /// 设置图标图片
        /// </summary>
        public static void SetImageSource(DependencyObject obj, ImageSource value)
        {
            obj.SetValue(ImageSourceProperty, value);
        }



        /// <summary>
        /// 图标字体DependencyProperty
        /// </summary> 
        public static readonly DependencyProperty IconTextProoerty = DependencyProperty.RegisterAttached("IconText", typeof(string), typeof(IconElement), new PropertyMetadata());

        /// <summary>
        /// 获取图标字体
        /// </summary>
        public static string GetIconText(DependencyObject obj)
        {
            // IconText was registered with metadata that has no default, so this returns null for
            // any element where it was never set.
            return (string)obj.GetValue(IconTextProoerty);
        }

        /// <summary>
        /// 设置图标字体
        /// </summary>
        public static void SetIconText(DependencyObject obj, string value)
        {
            obj.SetValue(IconTextProoerty, value);
        }



        /// <summary>
        /// 设置图标的颜色
        /// </summary>
        private static SolidColorBrush IconForBrush = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#666666"));

        /// <summary>
        /// 图标的颜色DependencyProperty
        /// </summary>
        public static readonly DependencyProperty IconForegroundProperty = DependencyProperty.RegisterAttached("IconForeground", typeof(Brush), typeof(IconElement), new PropertyMetadata(IconForBrush));

        /// <summary>
        /// Static initializers run in textual order, so IconForBrush must stay declared above
        /// IconForegroundProperty. Placed below it, the registered default would be null. That one
        /// brush instance is the default for every element without its own value.
        /// </summary>
        public static void SetIconForeground(DependencyObject element, Brush value)
        {
            element.SetValue(IconForegroundProperty, value);
        }
        /// <summary>
        /// Returns the shared default brush when the element has no value of its own.
        /// </summary>
        public static Brush GetIconForeground(DependencyObject element)
        {
            return (Brush)element.GetValue(IconForegroundProperty);
        }

        /// <summary>
        /// 图标字体的大小
        /// </summary>
        public static readonly DependencyProperty IconFontSizeProperty = DependencyProperty.RegisterAttached("IconFontSize", typeof(double), typeof(IconElement), new PropertyMetadata((double)14));

        /// <summary>
        /// 获取图标字体大小
        /// </summary>
        public static double GetIconFontSize(DependencyObject obj)
        {
            // The default 14 is cast to double because registration rejects a default whose type
            // differs from the property type. An int literal would fail when the class is
            // initialized.
            return (double)obj.GetValue(IconFontSizeProperty);
        }

        /// <summary>
        /// 设置图标字体大小
        /// </summary>
        public static void SetIconFontSize(DependencyObject obj, double value)
        {
            obj.SetValue(IconFontSizeProperty, value);
        }

        #endregion

    }
}
