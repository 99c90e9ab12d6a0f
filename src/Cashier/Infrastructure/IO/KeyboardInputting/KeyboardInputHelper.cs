/*
 * Classifies WPF keys for hotkey setup and converts between a key combination and its text form,
 * such as "Ctrl+F5". ConbinKeysConvertString builds that text from a ModifierKeys value and a Key,
 * and SplitConbinKeys parses it back into a ConbinKeys struct. VerifyConbinKeys and FastDeleteKey
 * are built on these two. Key names come from one shared KeyConverter, and the Control modifier is
 * written as "Ctrl" so the parser can read it back. A combination holds at most one modifier and
 * one key.
 */
using Cashier.Infrastructure.Helper;
using System;
using System.Windows.Input;

namespace Cashier.Infrastructure.IO.KeyboardInputting
{
    /// <summary>
    /// 键盘输入帮助类
    /// </summary>
    public static class KeyboardInputHelper
    {
        /// <summary>
        /// One converter instance is shared by both GetKeyName overloads.
        /// </summary>
        private static readonly KeyConverter _keyConverter = new KeyConverter();
        /// <summary>
        /// Used both when writing and when parsing combinations; ModifierKeys.Control on its own
        /// would print as "Control".
        /// </summary>
        private const string Control = "Ctrl";

        /// <summary>
        /// 判断是否可能是有效的热键，缩小匹配范围
        /// </summary>
        /// <param name="key"></param>
        /// <returns></returns>
        public static bool IsPossiblyHotKey(Key key)
        {
            // Function keys, the number-pad operators, Delete, the navigation keys, Escape and
            // Enter pass. Every other key returns false, including letters and digits, which
            // IsCanUsableHotKey checks separately.
            switch (key)
            {
                //匹配热键
                case (Key.F1):
                case (Key.F2):
                case (Key.F3):
                case (Key.F4):
                case (Key.F5):
                case (Key.F6):
                case (Key.F7):
                case (Key.F8):
                case (Key.F9):
                case (Key.F10):
                case (Key.F11):
                case (Key.F12):
                case (Key.Add):
                case (Key.Subtract):
                case (Key.Delete):
                case (Key.Multiply):
                case (Key.Divide):
                case (Key.Home):
                case (Key.End):
                case (Key.PageUp):
                case (Key.PageDown):
                case (Key.Escape):
                case (Key.Enter):
                    return true;
                default:
                    return false;
            }

        }

        /// <summary>
        /// 判断是否可用作单个热键输入
        /// </summary>
        /// <param name="key"></param>
        /// <returns></returns>
        public static bool IsCanUsableHotKey(Key key)
        {
            // For an enum, GetHashCode gives its numeric value. Key lists D0 to D9 and then A to Z
            // in one run, so the first range covers top-row digits and letters, and the second
            // covers number-pad digits. Example: Key.A and Key.NumPad7 pass, while Key.F1 and
            // Key.Space do not.
            int keyCode = key.GetHashCode();
            if (keyCode > 0 && ((keyCode >= (int)Key.D0 && keyCode <= (int)Key.Z) || (keyCode >= (int)Key.NumPad0 && keyCode <= (int)Key.NumPad9)))
            {
                return true;
            }
            return false;
        }
        /// <summary>
        /// 检验是否F1~F12范围内的热键
        /// </summary>
        /// <param name="key"></param>
        /// <returns></returns>
        public static bool IsFNumberHotKey(Key key)
        {
            int keyCode = key.GetHashCode();
            // F1 to F12 are consecutive in the Key enum, so one range test covers all twelve; F13
            // and above fall outside it.
            if (keyCode > 0 && keyCode >= (int)Key.F1 && keyCode <= (int)Key.F12)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// 是否为可用的组合键，当前只允许Ctrl，Alt 两个修饰符
        /// </summary>
        /// <param name="modifierKeys"></param>
        /// <returns></returns>
        public static bool IsCanUseModifierKeys(ModifierKeys modifierKeys)
        {
            // The test is exact equality, so a combined value such as Control|Alt returns false,
            // as do Shift, Windows and None.
            if (modifierKeys == ModifierKeys.Control || modifierKeys == ModifierKeys.Alt)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// 获取单个按键的名称
        /// </summary>
        /// <param name="key"></param>
        /// <returns></returns>
        public static string GetKeyName(Key key)
        {
            // The text comes from WPF's KeyConverter; it is the same form that
            // ConbinKeysConvertString writes and VerifyConbinKeys compares against.
            return _keyConverter.ConvertToString(key);
        }
        /// <summary>
        /// 获取单个按键的名称
        /// </summary>
        /// <param name="keyEventArgs"></param>
        /// <returns></returns>
        public static string GetKeyName(KeyEventArgs keyEventArgs)
        {
            // While Alt is held, WPF reports Key.System and puts the real key in SystemKey, so the
            // real key is named rather than "System".
            return GetKeyName(keyEventArgs.Key == Key.System ? keyEventArgs.SystemKey : keyEventArgs.Key);
        }

        /// <summary>
        /// 修饰键转为字符串
        /// </summary>
        /// <param name="modifiers"></param>
        /// <returns></returns>
        public static string ModifierKeysConvertToString(ModifierKeys modifiers)
        {
            // Example: Control gives "Ctrl" and Alt gives "Alt". Control|Alt also gives "Ctrl",
            // because the Alt branch runs only while str is still empty. Shift or None give an
            // empty string.
            string str = "";
            if (((ModifierKeys.Control & modifiers) == ModifierKeys.Control) && str.IsNullOrEmpty())
            {
                str = str + Control + "+";
            }
            if (((ModifierKeys.Alt & modifiers) == ModifierKeys.Alt) && str.IsNullOrEmpty())
            {
                str = str + "Alt+";
            }
            // Each branch appends a trailing "+"; it is removed here so the caller adds its own
            // separator before the key name.
            if (str.Length > 0 && str.EndsWith("+"))
            {
                str = str.Substring(0, str.Length - 1);
            }
            return str;
        }
        /// <summary>
        /// 将按键与修饰键组合转换为字符串
        /// </summary>
        /// <param name="conbinKey"></param>
        /// <param name="key"></param>
        /// <returns></returns>
        public static string ConbinKeysConvertString(ModifierKeys conbinKey, Key key)
        {
            string str = string.Empty;
            // Example: Control with Key.F5 gives "Ctrl+F5", None with F5 gives "F5", and Control
            // with Key.None gives "Ctrl". Both None give an empty string.
            if (conbinKey != ModifierKeys.None)
            {
                str = ModifierKeysConvertToString(conbinKey);
            }
            if (key != Key.None)
            {
                if (str.IsNotNullAndEmpty())
                {
                    str = str + "+" + GetKeyName(key);
                }
                else
                {
                    str = GetKeyName(key);
                }
            }
            return str;
        }

        /// <summary>
        /// 获取需要快速删除当作快键键内容
        /// </summary>
        /// <param name="conbinKeys"></param>
        /// <returns></returns>
        public static string FastDeleteKey(string conbinKeys)
        {
            // Null or empty text, or text holding only one part, yields an empty string.
            if (conbinKeys.IsNullOrEmpty())
            {
                return string.Empty;
            }
            ConbinKeys keys = SplitConbinKeys(conbinKeys);

            // A part that is missing leaves its int at zero, since None is 0 in both enums; so
            // "Delete" alone returns an empty string.
            if (keys.singleKeyInt > 0 && keys.modifierKeysInt > 0)
            {
                //如果快捷键为组合键，返回其修饰键部分，例如:ctrl+delete
                return ModifierKeysConvertToString(keys.modifierKeys);
            }
            return string.Empty;
        }

        /// <summary>
        /// 切分组合键
        /// </summary>
        /// <param name="conbinKeys"></param>
        /// <returns></returns>
        public static ConbinKeys SplitConbinKeys(string conbinKeys)
        {
            // Both parts start as None, and that is what null, empty or over-long input returns.
            ModifierKeys modifierKeys = ModifierKeys.None;
            Key key = Key.None;

            ConbinKeys t_conbinKeys = new ConbinKeys(modifierKeys, key);
            if (conbinKeys.IsNullOrEmpty())
            {
                return t_conbinKeys;
            }
            // A trailing "+" is dropped first, so "Ctrl+" parses like "Ctrl". Input with more than
            // two parts, such as "Ctrl+Alt+A", returns the empty result.
            string[] keyParts = conbinKeys.TrimEnd('+').Split('+');
            if (keyParts.Length == 0 || keyParts.Length > 2)//最多允许2是个组合，一个按钮一个组合键
            {
                return t_conbinKeys;
            }
            for (int i = 0; i < keyParts.Length; i++)
            {
                string trimmedPart = keyParts[i].Trim();
                // Worked example: "5" becomes (int)Key.D0 + 5, and the numeric text of that value
                // then parses to Key.D5 below.
                if (int.TryParse(keyParts[i], out int key_number))
                {
                    //数字转换为标准数字区按键的枚举值
                    key_number += (int)Key.D0;
                    keyParts[i] = key_number.ToString();
                }

                // The Key enum is tried first, then the literal "Ctrl", then ModifierKeys; "Alt"
                // has no Key member, so it ends up as ModifierKeys.Alt. The matching is
                // case-sensitive, so "ctrl" is not recognised. A later part of the same kind
                // replaces an earlier one, and a part that matches nothing is ignored.
                if (Enum.TryParse(keyParts[i].Trim(), out key))
                {
                    //按键
                    t_conbinKeys.singleKey = key;
                    t_conbinKeys.singleKeyInt = key.GetHashCode();
                }
                else if (trimmedPart == Control)
                {
                    t_conbinKeys.modifierKeys = ModifierKeys.Control;
                    t_conbinKeys.modifierKeysInt = ModifierKeys.Control.GetHashCode();
                }
                else if (Enum.TryParse(keyParts[i].Trim(), out modifierKeys))
                {
                    t_conbinKeys.modifierKeys = modifierKeys;
                    t_conbinKeys.modifierKeysInt = modifierKeys.GetHashCode();
                }
            }
            return t_conbinKeys;
        }

        /// <summary>
        /// 验证组合键与完整键值是否匹配
        /// </summary>
        /// <param name="conbinKeys"></param>
        /// <param name="keyValue"></param>
        /// <returns></returns>
        public static string VerifyConbinKeys(KeyboardInputHelper.ConbinKeys conbinKeys, string keyValue)
        {
            //这里不匹配可能是多余其它按键键值
            return KeyboardInputHelper.ConbinKeysConvertString(conbinKeys.modifierKeys, conbinKeys.singleKey).Equals(keyValue) ? keyValue : string.Empty;
        }

        /// <summary>
        /// 组合键结构
        /// </summary>
        public struct ConbinKeys
        {
            /// <summary>
            /// Each part is kept both as its enum value and as its numeric form. Callers such as
            /// FastDeleteKey test the ints against zero to see whether that part is present.
            /// </summary>
            public ModifierKeys modifierKeys;//拿到的是修饰键，组合键部分
            public int modifierKeysInt;

            public Key singleKey;//单个键盘值
            public int singleKeyInt;

            /// <summary>
            /// The ints are taken from the enums through GetHashCode, which for these enums is
            /// their numeric value.
            /// </summary>
            public ConbinKeys(ModifierKeys modifierKeys, Key key)
            {
                this.modifierKeys = modifierKeys;
                this.singleKey = key;
                this.modifierKeysInt = modifierKeys.GetHashCode();
                this.singleKeyInt = key.GetHashCode();
            }

            /// <summary>
            /// The ints are stored exactly as given, and the enums are parsed from their text
            /// through EnumUtil.Parse, with None passed as the fallback.
            /// </summary>
            public ConbinKeys(int modifierKeysInt, int keyInt)
            {
                this.modifierKeys = EnumUtil.Parse(modifierKeysInt.ToString(), ModifierKeys.None);
                this.singleKey = EnumUtil.Parse(keyInt.ToString(), Key.None);
                this.modifierKeysInt = modifierKeysInt;
                this.singleKeyInt = keyInt;
            }
        }

    }
}
