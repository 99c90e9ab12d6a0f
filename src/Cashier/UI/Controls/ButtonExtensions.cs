/*
 * Declares an attached string property, BadgeText, that any DependencyObject can carry, not only
 * buttons; it defaults to an empty string and is read and written through the static Get and Set
 * pair.
 */
using System.Windows;
using System.Windows.Controls;

namespace Cashier.UI.Controls
{
    public static class ButtonExtensions
    {
        public static readonly DependencyProperty BadgeTextProperty = DependencyProperty.RegisterAttached
        ("BadgeText",
            typeof(string),
            typeof(ButtonExtensions), 
            new PropertyMetadata(string.Empty)
            );

        public static string GetBadgeText(DependencyObject obj)
        {
            return (string)obj.GetValue(BadgeTextProperty);
        }

        public static void SetBadgeText(DependencyObject obj, string value)
        {
            obj.SetValue(BadgeTextProperty, value);
        }
    }
}
