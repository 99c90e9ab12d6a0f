/*
 * Declares three attached brush properties, for thumb fill, thumb hover fill and track background,
 * that a scroll bar style can read from the element it styles. The defaults are parsed from hex
 * color strings when the class is initialized. Each property is read and written through its
 * static Get/Set pair.
 */
using System.Windows;
using System.Windows.Media;

namespace Scales.Main.Controls
{
    /// <summary>
    /// Each default brush is one instance shared by every element without its own value. ThumbFill
    /// and ThumbHoverFill start from the same color string, so hovering shows no change until one
    /// of them is set.
    /// </summary>
    public class ScaleScrollBarElement
    {
        #region DP

        /// <summary>
        /// 滑块颜色
        /// </summary>
        public static readonly DependencyProperty ThumbFillProperty = DependencyProperty.RegisterAttached("ThumbFill", typeof(Brush), typeof(ScaleScrollBarElement), new PropertyMetadata(new SolidColorBrush((Color)ColorConverter.ConvertFromString("#E5ECF7"))));

        /// <summary>
        /// 滚动条底色
        /// </summary>
        public static readonly DependencyProperty ScrollBarBackgroundProperty = DependencyProperty.RegisterAttached("ScrollBarBackground", typeof(Brush), typeof(ScaleScrollBarElement), new PropertyMetadata(new SolidColorBrush((Color)ColorConverter.ConvertFromString("#FFFFFF"))));

        /// <summary>
        /// 滑块鼠标悬停颜色
        /// </summary>
        public static readonly DependencyProperty ThumbHoverFillProperty = DependencyProperty.RegisterAttached("ThumbHoverFill", typeof(Brush), typeof(ScaleScrollBarElement), new PropertyMetadata(new SolidColorBrush((Color)ColorConverter.ConvertFromString("#E5ECF7"))));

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

        #endregion DP
    }
}
