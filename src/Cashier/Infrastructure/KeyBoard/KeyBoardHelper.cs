/*
 * Helpers for on-screen keyboard input and text entry. It provides a lookup from key labels to
 * byte codes, caret and focus handling for WPF TextBoxes, and a per-user registry switch for
 * whether the Windows touch keyboard opens by itself in desktop mode. Both touch-keyboard methods
 * write 0 or 1 to the same registry value through SetTouchKeyBoardAutoInvoke.
 */
using Microsoft.Win32;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;

namespace Cashier.Infrastructure.KeyBoard
{
    public class KeyBoardHelper
    {
        /// <summary>
        /// Keys are on-screen labels, matched case-insensitively by GetKeyValue; a label not in the
        /// table has no code.
        /// </summary>
        private static Dictionary<string, byte> KeyValuePairs = new Dictionary<string, byte>
        {
            { "0", 48 },
            { "1", 49 },
            { "2", 50 },
            { "3", 51 },
            { "4", 52 },
            { "5", 53 },
            { "6", 54 },
            { "7", 55 },
            { "8", 56 },
            { "9", 57 },
            { "a", 65 },
            { "b", 66 },
            { "c", 67 },
            { "d", 68 },
            { "e", 69 },
            { "f", 70 },
            { "g", 71 },
            { "h", 72 },
            { "i", 73 },
            { "j", 74 },
            { "k", 75 },
            { "l", 76 },
            { "m", 77 },
            { "n", 78 },
            { "o", 79 },
            { "p", 80 },
            { "q", 81 },
            { "r", 82 },
            { "s", 83 },
            { "t", 84 },
            { "u", 85 },
            { "v", 86 },
            { "w", 87 },
            { "x", 88 },
            { "y", 89 },
            { "z", 90 },
            { "`", 192 },
            { "Space", 32 },
            { "Backspace", 8 },
            { "Tab", 9 },
            { "[", 219 },
            { "]", 221 },
            { "\\", 220 },
            { "拼音", 20 },
            { ";", 186 },
            { "'", 222 },
            { "Shift", 16 },
            { ",", 188 },
            { ".", 190 },
            { "/", 191 },
            { "确定", 13 },
            { "Ctrl", 17 },
            { "Alt", 18 },
            { "=", 187 },
            { "-", 189 }
        };

        public static byte GetKeyValue(string key)
        {
            // A linear scan over lower-cased labels, so "SPACE" finds "Space". An unknown label
            // yields the default pair, whose Value is 0. The key argument must not be null.
            return KeyValuePairs.FirstOrDefault(x => x.Key.ToLower() == key.ToLower()).Value;
        }
        public static void MoveCursorToEnd(TextBox textBox)
        {
            if (textBox == null)
            {
                return;
            }

            // Setting the caret index to Text.Length places the caret after the last character.
            textBox.CaretIndex = textBox.Text.Length;
        }
        public static void SetFocus(TextBox textBox)
        {
            // A hidden or disabled box cannot take focus, so the call returns without doing
            // anything.
            if (textBox == null || !textBox.IsVisible || !textBox.IsEnabled)
            {
                return;
            }
            // At ContextIdle priority, the focus call runs only after layout and rendering work
            // already queued on the dispatcher.
            Application.Current.Dispatcher.BeginInvoke(DispatcherPriority.ContextIdle, () =>
            {
                textBox.Focus();
            });
        }

        private const string TabletTipKey = @"Software\Microsoft\TabletTip\1.7";
        private const string AutoInvokeValue = "EnableDesktopModeAutoInvoke";

        /// <summary>
        /// 关闭Windows触摸键盘在桌面模式下的自动弹出（触屏模式使用程序自带键盘）
        /// </summary>
        public static void SetTouchKeyBoardDisabled()
        {
            SetTouchKeyBoardAutoInvoke(0);
        }

        /// <summary>
        /// 恢复Windows触摸键盘在桌面模式下的自动弹出
        /// </summary>
        public static void SetTouchKeyBoardEnabled()
        {
            SetTouchKeyBoardAutoInvoke(1);
        }

        private static void SetTouchKeyBoardAutoInvoke(int value)
        {
            // CreateSubKey opens the key under HKEY_CURRENT_USER, or creates it if missing, so
            // only the current Windows user is affected. The using declaration closes the key when
            // the method returns.
            using var key = Registry.CurrentUser.CreateSubKey(TabletTipKey);
            // The value is written as a DWORD: 0 from SetTouchKeyBoardDisabled and 1 from
            // SetTouchKeyBoardEnabled.
            key?.SetValue(AutoInvokeValue, value, RegistryValueKind.DWord);
        }
    }
}
