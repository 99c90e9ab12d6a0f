/*
 * Declares an attached Visibility value that any DependencyObject can carry and that templates can
 * bind to.
 */
using System.Windows;

namespace Cashier.UI.Templates.RadioButton
{


    public static class BadgeProperties
    {
        /// <summary>
        /// Defaults to Collapsed, so the badge stays hidden until it is set to Visible.
        /// </summary>
        public static readonly DependencyProperty IsBadgeVisibleProperty =
            DependencyProperty.RegisterAttached(
                "IsBadgeVisible",
                typeof(Visibility),
                typeof(BadgeProperties),
                new PropertyMetadata(Visibility.Collapsed));

        public static Visibility GetIsBadgeVisible(DependencyObject obj) =>
            (Visibility)obj.GetValue(IsBadgeVisibleProperty);

        public static void SetIsBadgeVisible(DependencyObject obj, Visibility value) =>
            obj.SetValue(IsBadgeVisibleProperty, value);
    }

}
