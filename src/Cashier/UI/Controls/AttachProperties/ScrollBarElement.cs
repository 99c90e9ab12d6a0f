/*
 * Three Brush attached properties for scroll bar styling: thumb fill, background and thumb hover
 * fill. They have no change callbacks, so they only store values for styles or templates to read.
 */
using System.Windows;
using System.Windows.Media;

namespace Cashier.UI.Controls.AttachProperties
{
    public class ScrollBarElement
    {
        /// <summary>
        /// Each default brush is built once from a hex string when the property is registered and
        /// is shared by every element that does not set its own value. ThumbFill and ThumbHoverFill
        /// parse the same string into separate brush objects.
        /// </summary>
        public static readonly DependencyProperty ThumbFillProperty =
           DependencyProperty.RegisterAttached("ThumbFill", typeof(Brush), typeof(ScrollBarElement),
( new PropertyMetadata(new SolidColorBrush((Color)ColorConverter.ConvertFromString("#E5ECF7"))) ));

        public static Brush GetThumbFill(DependencyObject obj)
        {
            return (Brush)obj.GetValue(ThumbFillProperty);
        }

        public static void SetThumbFill(DependencyObject obj, Brush value)
        {
            obj.SetValue(ThumbFillProperty, value);
        }


        public static readonly DependencyProperty ScrollBarBackgroundProperty =
           DependencyProperty.RegisterAttached("ScrollBarBackground", typeof(Brush), typeof(ScrollBarElement),
( new PropertyMetadata(new SolidColorBrush((Color)ColorConverter.ConvertFromString("#FFFFFF"))) ));

        public static Brush GetScrollBarBackground(DependencyObject obj)
        {
            return (Brush)obj.GetValue(ScrollBarBackgroundProperty);
        }

        public static void SetScrollBarBackground(DependencyObject obj, Brush value)
        {
            obj.SetValue(ScrollBarBackgroundProperty, value);
        }


        public static readonly DependencyProperty ThumbHoverFillProperty =
           DependencyProperty.RegisterAttached("ThumbHoverFill", typeof(Brush), typeof(ScrollBarElement),
( new PropertyMetadata(new SolidColorBrush((Color)ColorConverter.ConvertFromString("#E5ECF7"))) ));

        public static Brush GetThumbHoverFill(DependencyObject obj)
        {
            return (Brush)obj.GetValue(ThumbHoverFillProperty);
        }

        public static void SetThumbHoverFill(DependencyObject obj, Brush value)
        {
            obj.SetValue(ThumbHoverFillProperty, value);
        }
    }
}
