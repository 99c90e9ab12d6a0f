/*
 * Attached DialogResult property that lets a binding close a dialog: when the value changes on a
 * visible Window, it is copied to Window.DialogResult.
 */
using System.Windows;

namespace Cashier.UI.Controls
{
    public static class WindowCloser
    {
        public static readonly DependencyProperty DialogResultProperty =
            DependencyProperty.RegisterAttached("DialogResult", typeof(bool?), typeof(WindowCloser), new PropertyMetadata(DialogResultChanged));

        /// <summary>
        /// Targets that are not a Window, and hidden windows, are ignored. The callback fires only
        /// when the value actually changes, so setting the same value twice does nothing the second
        /// time.
        /// </summary>
        static void DialogResultChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            Window window = d as Window;

            if (window != null && window.IsVisible)
            {
                window.DialogResult = e.NewValue as bool?;
            }
        }

        public static void SetDialogResult(Window target, bool? value)
        {
            target.SetValue(DialogResultProperty, value);
        }
    }
}
