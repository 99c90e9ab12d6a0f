/*
 * Converts between WPF keys, modifier flags and hotkey strings such as "Ctrl+S", and parses such
 * strings back into a ConbinKeys value. Key names come from one shared KeyConverter created in the
 * static constructor. ModifierKeysConvertToString and GetKeyName build the text, and
 * SplitConbinKeys reverses it. FastDeleteKey and VerifyConbinKeys both go through these builders,
 * so a string round-trips only when its parts match what they produce. Several checks compare keys
 * by their enum numbers rather than by name.
 */
using System;
using System.Windows;
using System.Windows.Input;
using System.Windows.Interop;

namespace Cashier.UI.Common
{
    static class KeyboardInputHelper
    {
        private static readonly KeyConverter _keyConverter;
        const string Control = "Ctrl";

        static KeyboardInputHelper()
        {
            _keyConverter = new KeyConverter();
        }

        /// <summary>
        /// 是否是可能组合键
        /// </summary>
        /// <param name="key"></param>
        /// <returns></returns>
        public static bool IsPossiblyHotKey(Key key)
        {
            // True for F1 to F12 and a fixed set of numpad operators, navigation keys, Escape and
            // Enter; letters and digits give false.
            if ((key >= Key.F1 && key <= Key.F12) || key == Key.Add || key == Key.Subtract
                || key == Key.Delete || key == Key.Multiply || key == Key.Divide
                || key == Key.Home || key == Key.End || key == Key.PageUp || key == Key.PageDown
                || key == Key.Escape || key == Key.Enter)
            {
                return true;
            }
            return false;
        }
        
        public static bool IsCanUsableHotKey(Key key)
        {
            // GetHashCode on an enum yields its underlying number here, so the test works on Key
            // values: D0 to Z (34 to 69, digits then letters) and NumPad0 to NumPad9 (74 to 83).
            int keyCode = key.GetHashCode();
            if (keyCode > 0)
            {
                if ((keyCode >= (int)Key.D0 && keyCode <= (int)Key.Z) || (keyCode >= (int)Key.NumPad0 && keyCode <= (int)Key.NumPad9))
                {
                    return true;
                }
              
            }
            return false;
        }

        public static bool IsFNumberHotKey(Key key)
        {
            int keyCode = key.GetHashCode();
            if (keyCode > 0)
            {
                if (keyCode >= (int)Key.F1 && keyCode <= (int)Key.F12)// F1-F12  (90,101)
                {
                    return true;
                }
            }
            return false;
        }

        public static bool IsCanUseModifierKeys(ModifierKeys modifierKeys)
        {
            // Only exactly Control or exactly Alt qualifies; a combination such as Control with
            // Alt, or Shift, returns false.
            if (modifierKeys == ModifierKeys.Control || modifierKeys == ModifierKeys.Alt)
            {
                return true;
            }
            return false;
        }

        public static string GetKeyName(Key key)
        {
            return _keyConverter.ConvertToString(key);
        }

        public static string GetKeyName(KeyEventArgs keyEventArgs)
        {
            Key key = (keyEventArgs.Key == Key.System) ? keyEventArgs.SystemKey : keyEventArgs.Key;
            return GetKeyName(key);
        }

        /// <summary>
        /// ModifierKeys组合为string
        /// </summary>
        /// <param name="modifiers"></param>
        /// <returns></returns>
        public static string ModifierKeysConvertToString(ModifierKeys modifiers)
        {
            // Only the Control and Alt flags are tested, so Shift and Windows add nothing. The
            // trailing "+" is cut at the end, so Control alone yields "Ctrl".
            string modifierKeyStr = "";
            if ((modifiers & ModifierKeys.Control) == ModifierKeys.Control && modifierKeyStr.IsNullOrEmpty())
            {
                modifierKeyStr = modifierKeyStr + "Ctrl+";
            }
            if ((modifiers & ModifierKeys.Alt) == ModifierKeys.Alt && modifierKeyStr.IsNullOrEmpty())
            {
                modifierKeyStr = modifierKeyStr + "Alt+";
            }
            if (modifierKeyStr.Length > 0 && modifierKeyStr.EndsWith("+"))
            {
                modifierKeyStr = modifierKeyStr.Substring(0, modifierKeyStr.Length - 1);
            }
            return modifierKeyStr;
        }

        public static string ConbinKeysConvertString(ModifierKeys conbinKey, Key key)
        {
            // Joins the modifier text and the key name with "+". With Key.None only the modifier
            // text remains, and with both None the result is empty.
            string modifierKeyStr = string.Empty;
            if (conbinKey != ModifierKeys.None)
            {
                modifierKeyStr = ModifierKeysConvertToString(conbinKey);
            }

            if (key != Key.None)
            {
                if (modifierKeyStr.IsNotNullAndEmpty())
                    modifierKeyStr = $"{modifierKeyStr}+{GetKeyName(key)}";
                else
                    modifierKeyStr = GetKeyName(key);
            }
            return modifierKeyStr;
        }

        public static string FastDeleteKey(string conbinKeys)
        {
            // Returns only the modifier part of a parsed combination, so "Ctrl+S" gives "Ctrl". An
            // empty string, or one lacking either a key or a modifier, gives an empty string.
            if (conbinKeys.IsNullOrEmpty())
            {
                return string.Empty;
            }

            var keyCombin = SplitConbinKeys(conbinKeys);
            if (keyCombin.singleKeyInt > 0 && keyCombin.modifierKeysInt > 0)
            {
               return ModifierKeysConvertToString(keyCombin.modifierKeys);
            }
            return string.Empty;
        }

        public static ConbinKeys SplitConbinKeys(string conbinKeys)
        {
            ModifierKeys modifierKeys = ModifierKeys.None;
            Key singleKey = Key.None;
            var keyCombin = new ConbinKeys(modifierKeys,singleKey);
            if (conbinKeys.IsNullOrEmpty())
            {
                return keyCombin;
            }
            // A trailing "+" is dropped before splitting. More than two parts, as in "Ctrl+Alt+S",
            // leave the default None/None result.
            string[] strModifierOrSingleKey = conbinKeys.TrimEnd('+').Split('+');
            if (strModifierOrSingleKey == null || strModifierOrSingleKey.Length <= 0)
            {
                return keyCombin;
            }
            if (strModifierOrSingleKey.Length > 2)
            {
                return keyCombin;
            }
            for (int i = 0; i < strModifierOrSingleKey.Length; i++)
            {
                var trimStr = strModifierOrSingleKey[i].Trim();
                // 支持配文件只配置 index
                if (int.TryParse(strModifierOrSingleKey[i], out var index))
                {
                    // 相同的枚举 Key.D0-D9 = 34-43 (转索引从34开始)
                    strModifierOrSingleKey[i] = (index + 34).ToString();
                }
                // Each part is tried as a Key first, then as the literal "Ctrl", then as a
                // ModifierKeys name, so a name valid as both a Key and a ModifierKeys is taken as
                // a key. A numeric part was shifted into the D0 range above: "Ctrl+1" splits into
                // "Ctrl" and "35", which parses as Key.D1. If both parts are keys, the later one
                // wins.
                if (Enum.TryParse(strModifierOrSingleKey[i].Trim(), out singleKey))
                {
                    keyCombin.singleKey = singleKey;
                    keyCombin.singleKeyInt = singleKey.GetHashCode();
                }
                else if (trimStr == Control)
                {
                    keyCombin.modifierKeys = ModifierKeys.Control;
                    keyCombin.modifierKeysInt = ModifierKeys.Control.GetHashCode();
                }
                else if (Enum.TryParse(strModifierOrSingleKey[i].Trim(), out modifierKeys))
                {
                    keyCombin.modifierKeys = modifierKeys;
                    keyCombin.modifierKeysInt = modifierKeys.GetHashCode();
                }
            }

            return keyCombin;
        }

        /// <summary>
        /// 组合键出现:进入调用快捷键方法， Key.System == e.Key
        /// 单一一个键出现:进入调用快捷键方法， e.Key
        /// </summary>
        /// <param name="conbinKeys"></param>
        /// <param name="keyValue"></param>
        /// <returns></returns>
        public static string VerifyConbinKeys(ConbinKeys conbinKeys,string keyValue)
        {
            // Rebuilds the text from the struct and compares it ordinally and case-sensitively
            // with keyValue. It returns keyValue on a match and an empty string otherwise,
            // including when keyValue is null.
            if(ConbinKeysConvertString(conbinKeys.modifierKeys,conbinKeys.singleKey).Equals(keyValue))
            {
                return keyValue;
            }
            return string.Empty;
        }

        #region DataStruct
        /// <summary>
        /// 组合键结构体
        /// </summary>
        public struct ConbinKeys
        {
            public ModifierKeys modifierKeys;
            /// <summary>
            /// The two Int fields hold the enum numbers. FastDeleteKey tests them for being above
            /// zero, so None counts as absent.
            /// </summary>
            public int modifierKeysInt;
            public Key singleKey;
            public int singleKeyInt;
            public ConbinKeys(ModifierKeys modifierKeys, Key key)
            {
                this.modifierKeys = modifierKeys;
                this.singleKey = key;
                this.modifierKeysInt = modifierKeys.GetHashCode();
                this.singleKeyInt = key.GetHashCode();
            }
        }
        #endregion
    }
}
