/*
 * Holds four attached properties that describe a hotkey hint on any element: whether the hint is
 * switched on, its text, its margin and its font size. Templates or styles read them through the
 * static Get/Set pairs, and the class itself only stores values and displays nothing.
 */
using System.Windows;

namespace Product.Controls.Attach
{
    public class HotKeyElement
    {
        /// <summary>
        /// Off by default, so a hint stays turned off until an element sets it to true.
        /// </summary>
        public static readonly DependencyProperty IsOpenHotKeyProperty =
        DependencyProperty.RegisterAttached("IsOpenHotKey", typeof(bool), typeof(HotKeyElement), new PropertyMetadata(false));

        /// <summary>
        /// Metadata with no default value leaves this at null for elements that never set it.
        /// </summary>
        public static readonly DependencyProperty HotkeyStrProperty =
                             DependencyProperty.RegisterAttached("HotkeyStr", typeof(string), typeof(HotKeyElement), new PropertyMetadata());

        /// <summary>
        /// Stored as text rather than as a Thickness, and null unless set; nothing here converts
        /// it.
        /// </summary>
        public static readonly DependencyProperty HotkeyMarginProperty =
                           DependencyProperty.RegisterAttached("HotkeyMargin", typeof(string), typeof(HotKeyElement), new PropertyMetadata());

        /// <summary>
        /// Defaults to 12 device-independent units for elements that do not set it.
        /// </summary>
        public static readonly DependencyProperty HotkeyFontSizeProperty =
                           DependencyProperty.RegisterAttached("HotkeyFontSize", typeof(double), typeof(HotKeyElement), new PropertyMetadata(12.00));

        public static bool GetIsOpenHotKey(DependencyObject obj)
        {
            return (bool)obj.GetValue(IsOpenHotKeyProperty);
        }

        public static void SetIsOpenHotKey(DependencyObject obj, bool value)
        {
            obj.SetValue(IsOpenHotKeyProperty, value);
        }

        public static string GetHotkeyStr(DependencyObject obj)
        {
            return (string)obj.GetValue(HotkeyStrProperty);
        }

        public static void SetHotkeyStr(DependencyObject obj, string value)
        {
            obj.SetValue(HotkeyStrProperty, value);
        }

        public static string GetHotkeyMargin(DependencyObject obj)
        {
            return (string)obj.GetValue(HotkeyMarginProperty);
        }

        public static void SetHotkeyMargin(DependencyObject obj, string value)
        {
            obj.SetValue(HotkeyMarginProperty, value);
        }

        public static double GetHotkeyFontSize(DependencyObject obj)
        {
            return (double)obj.GetValue(HotkeyFontSizeProperty);
        }

        public static void SetHotkeyFontSize(DependencyObject obj, double value)
        {
            obj.SetValue(HotkeyFontSizeProperty, value);
        }

    }
}
