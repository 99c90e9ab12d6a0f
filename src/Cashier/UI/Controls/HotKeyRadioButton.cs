/*
 * Adds a subtitle, a hotkey state number, a shortcut key and its font size to RadioButton as
 * dependency properties. It also adds a plain title and a second visibility flag, and the
 * constructor makes every instance non-focusable.
 */
using System.Windows;
using System.Windows.Controls;

namespace Cashier.UI.Controls
{

    /// <summary>
    /// 快捷键作废等提示按钮
    /// </summary>
    public class HotKeyRadioButton : RadioButton
    {
        public static readonly DependencyProperty SubTitleProperty = DependencyProperty.Register("SubTitle", typeof(string), typeof(HotKeyRadioButton), new PropertyMetadata(""));
        /// <summary>
        /// 副标题
        /// </summary>
        public string SubTitle
        {
            get { return (string)GetValue(SubTitleProperty); }
            set { SetValue(SubTitleProperty, value); }
        }


        public static readonly DependencyProperty HotkeyTypeProperty = DependencyProperty.Register("HotkeyType", typeof(int), typeof(HotKeyRadioButton), new PropertyMetadata(0));
        /// <summary>
        /// 0正常显示  1修改中
        /// </summary>
        public int HotkeyType
        {
            // Registered as an int with default 0. The documented meanings are 0 and 1, but
            // nothing here limits the value to those two.
            get { return (int)GetValue(HotkeyTypeProperty); }
            set { SetValue(HotkeyTypeProperty, value); }
        }

        /// <summary>
        /// A plain property that starts as Collapsed. Changing it later sends no notice to a
        /// template.
        /// </summary>
        public Visibility secondVisibility  { get; set; } = Visibility.Collapsed;

        /// <summary>
        /// 主标题
        /// </summary>
        public string Title { get; set; }

        /// <summary>
        /// 快捷键值
        /// </summary>
        public static readonly DependencyProperty ShortcutKeyProperty = DependencyProperty.Register("ShortcutKey", typeof(string), typeof(HotKeyRadioButton), new PropertyMetadata(""));
        public string ShortcutKey
        {
            get { return (string)GetValue(ShortcutKeyProperty); }
            set { SetValue(ShortcutKeyProperty, value); }
        }


        /// <summary>
        /// 快捷键字体大小
        /// </summary>
        public static readonly DependencyProperty ShortcutFontSizeProperty = DependencyProperty.Register("ShortcutFontSize", typeof(int), typeof(HotKeyRadioButton), new PropertyMetadata(14));
        /// <summary>
        /// 快捷键字体大小
        /// </summary>
        public int ShortcutFontSize
        {
            get { return (int)GetValue(ShortcutFontSizeProperty); }
            set { SetValue(ShortcutFontSizeProperty, value); }
        }

        public HotKeyRadioButton()
        {
            // Set as a local value, which a style setter cannot override. A click therefore does
            // not take keyboard focus away from the control that currently has it.
            Focusable = false;
        }
    }
}
