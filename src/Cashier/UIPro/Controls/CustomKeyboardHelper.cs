/*
 * Routes key values from the on-screen keyboard into whichever control has keyboard focus. In a
 * TextBox, "-1" deletes the character before the cursor, "-2" or "全删" empties the text, and "-3"
 * sends an Enter keystroke. Any other value passes the money, string and number rules and is then
 * spliced in at the selection start by InsertTextToTextBox. In a PasswordBox, the same codes only
 * trim from the end, clear, send Enter or append. The rules read CyTextBox properties set on the
 * focused box, so its XAML settings decide what may be typed.
 */
using Cashier.UIPro.UserContorls;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Cashier.UIPro.Controls
{
    public static class CustomKeyboardHelper
    {
        /// <summary>
        /// Reads Keyboard.FocusedElement on each call, so the target is whatever has focus when the
        /// key is pressed; focus on any other kind of element, or none, makes the call do nothing.
        /// </summary>
        public static void HandleInput(string currentInput)
        {
            var element = Keyboard.FocusedElement;
            // 文本框
            if (element is TextBox)
            {
                var txt = element as TextBox;
                // Any selection wipes the whole text, not just the selected part, before the key
                // is handled: with "123" and "2" selected, pressing "5" leaves "5".
                if (txt.SelectedText != "")
                {
                    txt.SelectedText = "";
                    txt.Text = "";
                }
                if (currentInput == "-1")//删除
                {
                    RemoveCursorChar(txt);
                }
                else if (IsKeyClear(currentInput))
                {
                    txt.Text = "";
                }
                else if (currentInput == "-3")
                {
                    // Virtual-key 13 is Enter; a key-down followed by a key-up makes the focused
                    // control receive an ordinary Enter press.
                    KeyBoard_Event.keybd_event(13, 0, 0, 0);
                    KeyBoard_Event.keybd_event(13, 0, KeyBoard_Event.KeyUp, 0);
                }
                else
                {
                    // ReadLocalValue differs from UnsetValue whenever IsMoney was set on this box,
                    // whatever its value, and the decimal check tests the input appended to the
                    // end of the text.
                    if ((txt.ReadLocalValue(CyTextBox.IsMoneyProperty) != DependencyProperty.UnsetValue) &&
                        (!ValidatorHelper.ValidateDecimal(txt.Text + currentInput)))
                    {
                        return;
                    }
                    // String boxes need IsStr both set and true, and their input skips the
                    // MaxLength and numeric checks entirely.
                    if ((txt.ReadLocalValue(CyTextBox.IsStrProperty) != DependencyProperty.UnsetValue) &&
                        ((bool)txt.ReadLocalValue(CyTextBox.IsStrProperty)))
                    {
                        //字符串输入，直接插入
                        InsertTextToTextBox(txt, currentInput);
                        return;
                    }
                    // 文本框最大长度
                    bool isUnderMaxLength = txt.MaxLength <= 0 || txt.Text.Length < txt.MaxLength;
                    // 是否可以输入
                    bool canPutIn = NumCanPutIn(txt, currentInput);
                    // For a CyTextBox that auto-moves the cursor and is not numeric, the input is
                    // inserted and the caret forced to the end without the length or numeric
                    // checks.
                    var cyTxt = txt as CyTextBox;
                    if ((cyTxt != null) && (cyTxt.IsAutoCursorMoveLast) && (!cyTxt.IsNumber))
                    {
                        //自动跳转到文本框最后位置
                        InsertTextToTextBox(txt, currentInput, true);
                        return;
                    }
                    if (isUnderMaxLength && canPutIn)
                    {
                        //设置数据
                        InsertTextToTextBox(txt, currentInput);
                    }
                }
            }
            else if (element is PasswordBox)
            {
                // 密码
                var txt = element as PasswordBox;
                // PasswordBox exposes no caret, so delete always removes the last character.
                if (currentInput == "-1")  //删除
                {
                    if (txt.Password.Length > 0)
                    {
                        txt.Password = txt.Password.Remove(txt.Password.Length - 1, 1);
                    }
                }
                else if (IsKeyClear(currentInput))
                {
                    txt.Password = "";
                }
                else if (currentInput == "-3")
                {
                    KeyBoard_Event.keybd_event(13, 0, 0, 0);
                    KeyBoard_Event.keybd_event(13, 0, KeyBoard_Event.KeyUp, 0);
                }
                else
                {
                    txt.Password = txt.Password + currentInput;
                }
            }
        }

        /// <summary>
        /// 判断是否可以输入
        /// </summary>
        /// <param name="txt"></param>
        /// <param name="currentInput"></param>
        /// <returns></returns>
        private static bool NumCanPutIn(TextBox txt, string currentInput)
        {
            // 文本为空
            if (txt.Text.Trim() == "" && currentInput.StartsWith("0") && currentInput.Length > 1)
            {
                // An empty box given a multi-digit key starting with "0", such as "00", receives a
                // single "0" here and the full key is refused.
                InsertTextToTextBox(txt, "0");
                return false;
            }
            // 文本为0时不再输入0
            if (txt.Text.Trim() == "0" && currentInput.StartsWith("0"))
            {
                // When the text is just "0", any key starting with "0" is refused, so "0" cannot
                // become "00".
                return false;
            }
            var cyTxt = txt as CyTextBox;
            if (cyTxt != null && !cyTxt.IsAllowDecimal && currentInput == ".")
            {
                return false;
            }
            // The candidate value is the text with the selection removed and the input inserted at
            // SelectionStart, so it matches what insertion would produce.
            string text = txt.Text;
            string newStr = "";
            // 去掉选中的文本
            text = text.Remove(txt.SelectionStart, txt.SelectionLength);
            // 剩余文本的长度
            int selectionStart = text.Length;
            if (txt.SelectionStart > selectionStart)
            {
                return false;
            }
            // 拼接新的值
            newStr = text.Insert(txt.SelectionStart, currentInput);

            decimal result;
            // Candidates that do not parse as a decimal, such as "1a", are refused.
            if (!decimal.TryParse(newStr, out result))
            {
                return false;
            }
            if (cyTxt != null)
            {
                // Only CyTextBox supplies MaxValue and PointLength; a plain TextBox is limited
                // only by parsing.
                if (cyTxt.MaxValue < result)
                {
                    return false;
                }
                // Digits after the point are counted: "12.345" with PointLength 2 gives "345",
                // length 3, so the key is refused.
                var newStrArr = newStr.Split('.');
                if (newStrArr.Length > 1)
                {
                    return newStrArr[1].Length <= cyTxt.PointLength;
                }
            }
            return true;
        }

        /// <summary>
        /// 判断是否是清除按键
        /// </summary>
        /// <param name="currentInput"></param>
        /// <returns></returns>
        private static bool IsKeyClear(string currentInput)
        {
            // Two values clear: the "全删" label and the code "-2".
            return currentInput == "全删" || currentInput == "-2";
        }

        /// <summary>
        /// 插入文本到文本框
        /// </summary>
        /// <param name="textBox"></param>
        /// <param name="input"></param>
        /// <param name="isAutoCursorMoveLast"></param>
        public static void InsertTextToTextBox(TextBox textBox, string input, bool isAutoCursorMoveLast = false)
        {
            // 这是旧值
            string oldText = textBox.Text;
            // 光标的旧位置
            int oldStart = textBox.SelectionStart;
            // 这是合成的新值
            string newText = InsertText(input, oldText, oldStart);
            // 记下CaretIndex
            int oldCaretIndex = textBox.CaretIndex;
            // Assigning Text resets the caret, so it is restored afterwards from the saved
            // positions.
            textBox.Text = newText;
            if(textBox.Text == newText)
            {
                textBox.CaretIndex = oldCaretIndex + 1;
            }
            // The caret goes just after the inserted text, clamped to [0, new length]: "12|3" with
            // "45" gives "12453" and caret 4.
            int newStart = oldStart + input.Length;
            // 确保光标位置合法
            if (newStart < 0)
            {
                newStart = 0;
            }
            else if (newStart > newText.Length)
            {
                newStart = newText.Length;
            }
            if (isAutoCursorMoveLast)
            {
                // 将光标落到文本框最后 
                textBox.Select(newText.Length + 1, 0);
            }
            else
            {
                textBox.Select(newStart, 0);
            }
        }

        /// <summary>
        /// 将光标前的那个字符删除
        /// </summary>
        public static void RemoveCursorChar(TextBox textBox)
        {
            // Deletes one character before SelectionStart and ignores any selection length;
            // whitespace-only text is left alone.
            string oldText = textBox.Text;
            // 为空则返回
            if (string.IsNullOrWhiteSpace(oldText)) return;
            // 光标的位置
            int oldStart = textBox.SelectionStart;
            // 最前面仍然为最前面
            if (oldStart <= 0) return;
            // 光标前的一个字符被删除
            string newText = oldText.Remove(oldStart - 1, 1);
            textBox.Text = newText;
            // oldStart is at least 1 here, so the caret steps back one: "123" with caret 2 becomes
            // "13" with caret 1.
            int newStart = oldStart > 0 ? oldStart - 1 : oldStart;
            textBox.Select(newStart, 0);
        }

        /// <summary>
        /// 合成新的文本
        /// </summary>
        /// <param name="input"></param>
        /// <param name="oldText"></param>
        /// <param name="oldStart"></param>
        /// <returns></returns>
        private static string InsertText(string input, string oldText, int oldStart)
        {
            // Splits oldText at oldStart and puts input between the halves: "123", 1, "9" gives
            // "1923"; start 0 prefixes the input and start at the end appends it.
            var sb = new System.Text.StringBuilder();
            if (oldStart > 0)
            {
                sb.Append(oldText.Substring(0, oldStart));
            }
            sb.Append(input);
            if (oldStart < oldText.Length)
            {
                sb.Append(oldText.Substring(oldStart, oldText.Length - oldStart));
            }
            return sb.ToString();
        }
    }
}
