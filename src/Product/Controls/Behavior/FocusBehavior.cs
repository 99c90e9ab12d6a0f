/*
 * Attached property that, once set to true on a Control, focuses it on Loaded. When the control is
 * a TextBox, it also selects all its text.
 */
using System.Windows;
using System.Windows.Controls;

namespace Product.Controls.Behavior
{
    /// <summary>
    /// 焦点设置行为
    /// </summary>
    public static class FocusBehavior
    {
        public static readonly DependencyProperty SetFocusProperty =
            DependencyProperty.RegisterAttached("SetFocus", typeof(bool), typeof(FocusBehavior), new PropertyMetadata(false, OnSetFocusChanged));

        public static bool GetSetFocus(Control control)
        {
            return (bool)control.GetValue(SetFocusProperty);
        }

        public static void SetSetFocus(Control control, bool value)
        {
            control.SetValue(SetFocusProperty, value);
        }

        private static void OnSetFocusChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            // Only a change to true subscribes. Focus waits for Loaded because an element not yet
            // in a loaded tree may not accept focus, and the handler runs again on every later
            // Loaded.
            if (d is Control control && (bool)e.NewValue)
            {
                control.Loaded += (sender, args) =>
                {
                    control.Focus();
                    if (control is TextBox textBox)
                    {
                        textBox.SelectAll();
                    }
                };
            }
        }
    }
}
