/*
 * Registers a boolean attached property, false by default, that marks any element as disabled for
 * templates or triggers to check; it only stores the flag and changes nothing on the element
 * itself.
 */
using System.Windows;

namespace Product.Controls.Attach
{
    public class ButtonElement
    {
        public static readonly DependencyProperty IsDisabledProperty =
DependencyProperty.RegisterAttached("IsDisabled", typeof(bool), typeof(ButtonElement), new PropertyMetadata(false));

        public static void SetIsDisabled(DependencyObject element, bool value)
        {
            element.SetValue(IsDisabledProperty, value);
        }

        public static bool GetIsDisabled(DependencyObject element)
        {
            return (bool)element.GetValue(IsDisabledProperty);
        }
    }
}
