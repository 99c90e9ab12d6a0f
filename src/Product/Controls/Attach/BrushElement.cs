/*
 * Declares two attached properties that any element can carry for its styles or templates to read:
 * a brush for placeholder text, defaulting to gray, and an icon size, defaulting to 16. Each pair
 * of static Get/Set methods is the accessor XAML needs to set the property as BrushElement.Name on
 * an element.
 */
using System.Windows;
using System.Windows.Media;

namespace Product.Controls.Attach
{
    public class BrushElement
    {
        public static readonly DependencyProperty
    PlaceholderForgroundProperty = DependencyProperty.RegisterAttached("PlaceholderForground",
        typeof(Brush), typeof(BrushElement), new PropertyMetadata(Brushes.Gray));


        public static Brush GetPlaceholderForground(DependencyObject obj)
        {
            return (Brush)obj.GetValue(PlaceholderForgroundProperty);
        }

        public static void SetPlaceholderForground(DependencyObject obj, Brush value)
        {
            obj.SetValue(PlaceholderForgroundProperty, value);
        }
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
}
