/*
 * Applies on-screen keypad presses to whichever TextBox or PasswordBox has keyboard focus.
 * HandleInput decides per key: delete removes one character, the clear keys empty the box, Enter
 * sends a real Enter keystroke through user32, and anything else is inserted. For a TextBox, the
 * insert path first runs money, plain-text or numeric checks (NumCanPutIn, ValidateDecimal).
 * InsertTextToTextBox then inserts by raising a TextInput event on the box and places the caret
 * itself. A PasswordBox only appends or removes at the end of its password.
 */
using ServiceMark.Main.Controls.Keybard;
using Cashier.UIPro.Controls;
using System;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace ServiceMark.Main.Commons
{
    public static class CustomKeyboardHelper
    {
        /// <summary>
        /// 处理 input
        /// </summary>
        /// <param name="currentInput"></param>
        public static void HandleInput(string currentInput)
        {
            IInputElement element = Keyboard.FocusedElement;

            // TextBox is handled fully here and returns, so the PasswordBox branch below only runs
            // for other focused elements.
            if (element is TextBox)
            {
                TextBox textBox = element as TextBox;
                // Any selection makes the whole text empty before the key is applied, not just the
                // selected part.
                if (textBox.SelectedText != "")
                {
                    textBox.SelectedText = "";
                    textBox.Text = "";
                }

                if (currentInput == KeyBoard_Event.KeyDelete)
                {
                    RemoveCursorChar(textBox);
                }
                else if (IsKeyClear(currentInput))
                {
                    // 总是清空文本
                    textBox.Text = "";
                }
                else if (currentInput == KeyBoard_Event.KeyEnter)
                {
                    // Virtual key 13 is the Windows Enter key; the down then up pair (flags 0 and
                    // 2) lets the focused control react to a genuine Enter press.
                    KeyBoard_Event.keybd_event(13, 0, KeyBoard_Event.KeyDown, 0);
                    KeyBoard_Event.keybd_event(13, 0, KeyBoard_Event.KeyUp, 0);
                }
                else if (textBox.ReadLocalValue(CyTextBox.IsMoneyProperty) != DependencyProperty.UnsetValue && !ValidateDecimal(textBox.Text + currentInput))
                {
                    return;
                }
                else if (textBox.ReadLocalValue(CyTextBox.IsStrProperty) != DependencyProperty.UnsetValue && (bool)textBox.ReadLocalValue(CyTextBox.IsStrProperty))
                {
                    InsertTextToTextBox(textBox, currentInput);
                }
                else
                {
                    // A MaxLength of 0 or less means no length limit in WPF.
                    bool textLengthInRange = textBox.MaxLength <= 0 || textBox.Text.Length < textBox.MaxLength;
                    bool inRange = NumCanPutIn(textBox, currentInput);

                    if (textLengthInRange && inRange)
                        InsertTextToTextBox(textBox, currentInput);
                }
               
                return;
            }

            if (element is PasswordBox)
            {
                PasswordBox passwordBox = element as PasswordBox;
                if (currentInput == KeyBoard_Event.KeyDelete)
                {
                    if (passwordBox.Password.Length > 0)
                    {
                        // Delete always drops the last character, since a PasswordBox exposes no
                        // caret position here.
                        passwordBox.Password = passwordBox.Password.Remove(passwordBox.Password.Length - 1, 1);
                    }
                }
                else if (IsKeyClear(currentInput))
                {
                    passwordBox.Password = "";

                }
                else if (currentInput == KeyBoard_Event.KeyEnter)
                {
                    KeyBoard_Event.keybd_event(13, 0, KeyBoard_Event.KeyDown, 0);
                    KeyBoard_Event.keybd_event(13, 0, KeyBoard_Event.KeyUp, 0);
                }
                else
                    passwordBox.Password += currentInput;
            }
        }

        /// <summary>
        /// Returns whether currentInput may be inserted into a numeric box, by building the
        /// would-be text at the caret and checking it parses, stays within MaxValue and has at most
        /// PointLength decimals.
        /// </summary>
        private static bool NumCanPutIn(TextBox txt, string currentInput)
        {
            // Handles multi-character keys such as "00" on an empty box: a single "0" is inserted
            // instead and the key itself is rejected.
            if (txt.Text.Trim() == "" && currentInput.StartsWith("0") && currentInput.Length > 1)
            {
                InsertTextToTextBox(txt, "0");
                return false;
            }

            // Stops "0" from growing into "00"; other digits after "0" still pass, e.g. "0" then
            // "5" gives "05", which parses as 5.
            if (txt.Text.Trim() == "0" && currentInput.StartsWith("0"))
            {
                return false;
            }

            CyTextBox cyTxt = txt as CyTextBox;
            if (cyTxt != null && !cyTxt.IsAllowDecimal && currentInput == ".")
            {
                return false;
            }

            string oldNumStr = txt.Text;
            string newNumStr = "";
            // The selection is replaced by the input, so it is cut out before inserting.
            oldNumStr = oldNumStr.Remove(txt.SelectionStart, txt.SelectionLength);
            int strLen = oldNumStr.Length;
            if (txt.SelectionStart > strLen)
            {
                return false;
            }
            newNumStr = oldNumStr.Insert(txt.SelectionStart, currentInput);

            decimal result;
            // Parsing uses the current culture; anything that is not a decimal, such as "1.2.3",
            // is refused.
            if (!decimal.TryParse(newNumStr, out result))
            {
                return false;
            }

            if (cyTxt != null)
            {
                // Example: MaxValue 100, text "99", input "9" gives 999, which is refused.
                if (cyTxt.MaxValue < result)
                {
                    return false;
                }

                string[] strSplit = newNumStr.Split('.');
                if (strSplit.Length > 1)
                {
                    // Example: PointLength 2, "12.34" splits to "34" and passes; typing one more
                    // digit gives "12.345" and is refused.
                    return strSplit[1].Length <= cyTxt.PointLength;
                }
            }

            return true;
        }

        private static bool IsKeyClear(string currentInput)
        {
            return currentInput == "全删" || currentInput == KeyBoard_Event.KeyClear;
        }

        /// <summary>
        /// 循序插入文本
        /// 简化步骤，防止出错
        /// </summary>
        /// <param name="textBox"></param>
        /// <param name="input"></param>
        public static void InsertTextToTextBox(TextBox textBox, string input)
        {
            // 保存旧值
            string oldText = textBox.Text;
            int oldStart = textBox.SelectionStart;

            // Expected text after inserting at the selection start, used to tell whether the
            // raised event actually changed the box.
            string newTex = InsertText(input, oldText, oldStart);

            int oldCaretIndex = textBox.CaretIndex;

            // 将整理操作文本框
            textBox.RaiseEvent(new TextCompositionEventArgs(Keyboard.PrimaryDevice, new TextComposition(InputManager.Current, textBox, input))
            {
                RoutedEvent = TextCompositionManager.TextInputEvent //这句话搞定
            });

            if (textBox.Text == newTex)
            {
                // 碰见需要移动光标，不进入EventHandler UIElement.TextInputEvent
                textBox.CaretIndex = oldCaretIndex + 1;
            }

            // Caret goes just after the inserted input, clamped to the expected text, e.g. "12"
            // with caret 1 and input "5" gives "152" and caret 2.
            int newCaretCharIndex = oldStart + input.Length;
            if (newCaretCharIndex < 0)
            {
                newCaretCharIndex = 0;
            }
            else if (newCaretCharIndex > newTex.Length)
            {
                newCaretCharIndex = newTex.Length;
            }

            textBox.Select(newCaretCharIndex, 0);
        }

        /// <summary>
        /// Acts like Backspace: removes the character before the caret, e.g. "123" with caret 2
        /// becomes "13" with caret 1; empty text or caret 0 does nothing.
        /// </summary>
        public static void RemoveCursorChar(TextBox textBox)
        {
            string oldText = textBox.Text;
            string newText;

            if (string.IsNullOrWhiteSpace(oldText))
            {
                return;
            }

            int oldStart = textBox.SelectionStart;

            if (oldStart <= 0)
            {
                return;
            }

            newText = oldText.Remove(oldStart - 1, 1);

            textBox.Text = newText;

            // After the earlier return, oldStart is at least 1 here, so the caret always moves
            // back one.
            int newCaretCharIndex = oldStart > 0 ? oldStart - 1 : oldStart;
            textBox.Select(newCaretCharIndex, 0);
        }

        /// <summary>
        /// 循序插入文本
        /// </summary>
        /// <param name="input"></param>
        /// <param name="oldText"></param>
        /// <param name="oldStart"></param>
        /// <returns></returns>
        private static string InsertText(string input, string oldText, int oldStart)
        {
            StringBuilder stringBuilder = new StringBuilder();
            if (oldStart > 0)
            {
                stringBuilder.Append(oldText.Substring(0, oldStart));
            }

            stringBuilder.Append(input);

            if (oldStart < oldText.Length)
            {
                stringBuilder.Append(oldText.Substring(oldStart, oldText.Length - oldStart));
            }

            return stringBuilder.ToString();
        }

        public static bool ValidateDecimal(string strNumber)
        {
            // Accepts "0" or 1 to 6 digits not starting with 0, then optionally a bare "." or "."
            // with 1 or 2 digits: "123456.78" and "5." match, "01" and "1234567" do not.
            return Regex.IsMatch(strNumber, @"^([1-9]\d{0,5}|0)([.]?|(\.\d{1,2})?)$");
        }
    }
}
