/*
 * Attached properties that turn a TextBox into a filtered input field, or turn a Button into one
 * that clears the TextBox it sits in. Each change callback subscribes static handlers when its
 * value becomes true and unsubscribes them when it becomes false. The handlers keep no state of
 * their own and read per-box settings such as IsNeedCopy, AllowDecimal, MaxValue and PointLength
 * from the sender when each event fires. Typed text is filtered in PreviewTextInput, where setting
 * e.Handled drops the character. Most modes also share OnPasting and OnPreviewCanExecute, which
 * block the clipboard unless IsNeedCopy is set on the same box.
 */
using Product.Controls.Controls;
using Product.Infrastructure.Utils;
using Cashier.UI.Common;
using ITextBoxCallback = Cashier.UI.Controls.ITextBoxCallback;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Product.Controls.Behavior
{
    /// <summary>
    /// A static holder only: every per-box setting lives in attached property values, so one set of
    /// handlers serves any number of text boxes.
    /// </summary>
    public static class TextBoxBehaviors
    {
        /// <summary>
        /// When true on a TextBox, wires OnPreviewTextInput, which runs the digit check and then
        /// DecimalMatch, together with clipboard blocking. AllowDecimal, MaxValue and PointLength
        /// only take effect through this mode.
        /// </summary>
        public static readonly DependencyProperty IsNumericProperty = DependencyProperty.RegisterAttached("IsNumeric", typeof(bool), typeof(TextBoxBehaviors), new UIPropertyMetadata(false, OnIsNumericChanged));
        public static bool GetIsNumeric(DependencyObject obj)
        {
            return (bool)obj.GetValue(IsNumericProperty);
        }
        public static void SetIsNumeric(DependencyObject obj, bool value)
        {
            obj.SetValue(IsNumericProperty, value);
        }

        /// <summary>
        /// Has no change callback. OnPasting and OnPreviewCanExecute read it each time they run,
        /// and true lets paste, copy and cut through. With the default false, those commands are
        /// blocked on every box that uses them.
        /// </summary>
        public static readonly DependencyProperty IsNeedCopyProperty = DependencyProperty.RegisterAttached("IsNeedCopy", typeof(bool), typeof(TextBoxBehaviors), new UIPropertyMetadata(false));

        /// <summary>
        /// 是否仅能输入数字
        /// </summary> 
        public static readonly DependencyProperty IsMultipleZeroProperty =
            DependencyProperty.RegisterAttached("IsMultipleZero", typeof(bool), typeof(TextBoxBehaviors),
            new UIPropertyMetadata(false, OnIsMultipleZeroChanged));
        public static bool GetIsNeedCopy(DependencyObject obj)
        {
            return (bool)obj.GetValue(IsNeedCopyProperty);
        }
        public static void SetIsNeedCopy(DependencyObject obj, bool value)
        {
            obj.SetValue(IsNeedCopyProperty, value);
        }

        /// <summary>
        /// Digits-only mode. It does not check leading zeros, decimal points or a maximum value,
        /// and it blocks the clipboard the same way IsNumeric does.
        /// </summary>
        static void OnIsMultipleZeroChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if (d is TextBox textBox)
            {
                if ((bool)e.NewValue)
                {
                    textBox.PreviewTextInput += OnZeroPreviewTextInput;
                    DataObject.AddPastingHandler(textBox, OnPasting);
                    CommandManager.AddPreviewCanExecuteHandler(textBox, OnPreviewCanExecute);
                }
                else
                {
                    textBox.PreviewTextInput -= OnZeroPreviewTextInput;
                    DataObject.RemovePastingHandler(textBox, OnPasting);
                    CommandManager.RemovePreviewCanExecuteHandler(textBox, OnPreviewCanExecute);

                }

            }

        }

        /// <summary>
        /// e.Text is the text of one input event, and any non-digit in it rejects the whole event:
        /// "7" passes, "7a" is dropped.
        /// </summary>
        static void OnZeroPreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            Regex regex = new Regex("[^0-9]+"); //非数字字符匹配规则
            e.Handled = regex.IsMatch((e.Text));// 如果输入不规则，则不让输入
        }

        /// <summary>
        /// Handler for IsMultiple: only ASCII letters and digits pass, so "b9" is accepted while
        /// "-" or "é" is dropped.
        /// </summary>
        static void OnZeroPreviewTextWithLetterInput(object sender, TextCompositionEventArgs e)
        {
            Regex regex = new Regex("[^a-zA-Z0-9]+"); //非字母数字字符匹配规则
            e.Handled = regex.IsMatch((e.Text));// 如果输入不规则，则不让输入
        }

        public static bool GetIsMultipleZero(DependencyObject obj)
        {
            return (bool)obj.GetValue(IsMultipleZeroProperty);
        }
        public static void SetIsMultipleZero(DependencyObject obj, bool value)
        {
            obj.SetValue(IsMultipleZeroProperty, value);
        }

        /// <summary>
        /// 是否仅能输入字母和数字
        /// </summary> 
        public static readonly DependencyProperty IsMultipleProperty =
            DependencyProperty.RegisterAttached("IsMultiple", typeof(bool), typeof(TextBoxBehaviors),
            new UIPropertyMetadata(false, OnIsMultipleChanged));

        public static bool GetIsMultiple(DependencyObject obj)
        {
            return (bool)obj.GetValue(IsMultipleProperty);
        }



        public static void SetIsMultiple(DependencyObject obj, bool value)
        {
            obj.SetValue(IsMultipleProperty, value);
        }


        /// <summary>
        /// 是否为金额输入框
        /// </summary> 
        public static readonly DependencyProperty IsMoneyProperty =
          DependencyProperty.RegisterAttached("IsMoney", typeof(bool), typeof(TextBoxBehaviors),
          new UIPropertyMetadata(false, OnIsMoneyChanged));
        public static bool GetIsMoney(DependencyObject obj)
        {
            return (bool)obj.GetValue(IsMoneyProperty);
        }
        public static void SetIsMoney(DependencyObject obj, bool value)
        {
            obj.SetValue(IsMoneyProperty, value);
        }
        /// <summary>
        /// Money mode needs both a key handler and a text handler. The key-down step runs first,
        /// blocking space and normalising "0" or "." before the typed character is validated.
        /// </summary>
        static void OnIsMoneyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {

            if (d is TextBox textBox)
            {
                if ((bool)e.NewValue)
                {
                    textBox.PreviewTextInput += OnPreviewTextInputMoney;
                    textBox.PreviewKeyDown += OnPreviewKeyDownMoney;
                    DataObject.AddPastingHandler(textBox, OnPasting);
                    CommandManager.AddPreviewCanExecuteHandler(textBox, OnPreviewCanExecute);
                }
                else
                {
                    textBox.PreviewTextInput -= OnPreviewTextInputMoney;
                    textBox.PreviewKeyDown -= OnPreviewKeyDownMoney;
                    DataObject.RemovePastingHandler(textBox, OnPasting);
                    CommandManager.RemovePreviewCanExecuteHandler(textBox, OnPreviewCanExecute);
                }
            }
        }

        /// <summary>
        /// Space is stopped at key level, so it never reaches the text handler.
        /// </summary>
        private static void OnPreviewKeyDownMoney(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Space)
            {
                e.Handled = true;
            }
            else
            {
                var textbox = sender as TextBox;

                // If the box holds exactly "0" and the key is not a period, the text is emptied so
                // the new digit replaces the zero: "0" then 5 gives "5", not "05". Any other key
                // here, including navigation keys or Back, also empties it.
                if (textbox.Text == "0" && e.Key != Key.OemPeriod && e.Key != Key.Decimal)
                {
                    textbox.Text = string.Empty;
                }
                else
                {
                    // A lone "." is given a leading digit and becomes "0.".
                    if (textbox.Text == ".")
                    {
                        textbox.Text = "0.";
                    }
                }
            }
        }

        /// <summary>
        /// 金额文本框预览键盘输入事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private static void OnPreviewTextInputMoney(object sender, TextCompositionEventArgs e)
        {
            var textbox = sender as TextBox;

            // The same normalisation runs again on the text itself: "0" followed by anything but
            // "." is cleared, and a lone "." becomes "0.".
            if (textbox.Text == "0" && e.Text != ".")
            {
                textbox.Text = (string.Empty);
            }
            else if (textbox.Text == ".")
            {
                textbox.Text = "0.";
            }
            else if (string.IsNullOrWhiteSpace(textbox.Text) && e.Text == ".")
            {
                // In an empty box, typing "." first writes "0." and moves the caret to the end, so
                // the candidate below is built after "0.".
                textbox.Text = "0.";
                textbox.CaretIndex = textbox.Text.Length;
            }

            // The candidate is the text with the input in place of the selection. When the whole
            // text is selected, including when the box is empty, the input replaces it, so a
            // different rule from ValidatorHelper is applied.
            var newText = textbox.Text.Remove(textbox.SelectionStart, textbox.SelectionLength).Insert(textbox.SelectionStart, e.Text);
            if (textbox.SelectedText != textbox.Text)
            {
                // Handled is the inverse of the validator result, so a false result drops the
                // character and leaves the text as it was.
                e.Handled = !Product.Infrastructure.Utils.ValidatorHelper.ValidateDecimal(newText);

            }
            else
            {
                e.Handled = !ValidatorHelper.IsDecimal2(newText);
            }
        }

        /// <summary>
        /// 是否允许输入小数点
        /// </summary>
        public static readonly DependencyProperty AllowDecimalProperty = DependencyProperty.RegisterAttached("AllowDecimal", typeof(bool), typeof(TextBoxBehaviors), new UIPropertyMetadata(false));

        /// <summary>
        /// Read only by DecimalMatch. When it is false, an input event whose text is exactly "." is
        /// rejected.
        /// </summary>
        public static bool GetAllowDecimal(DependencyObject obj)
        {
            return (bool)obj.GetValue(AllowDecimalProperty);
        }
        public static void SetAllowDecimal(DependencyObject obj, bool value)
        {
            obj.SetValue(AllowDecimalProperty, value);
        }
        /// <summary>
        /// 是否仅输入快捷键组合
        /// </summary> 
        public static readonly DependencyProperty HotKeyInputEnabelProperty =
            DependencyProperty.RegisterAttached("HotKeyInputEnabel", typeof(bool), typeof(TextBoxBehaviors),
            new PropertyMetadata(false, OnHotKeyInputChanged));
        /// <summary>
        /// Defaults to decimal.MaxValue, so there is no limit until one is set. A value equal to
        /// the maximum is still accepted.
        /// </summary>
        public static readonly DependencyProperty MaxValueProperty =
            DependencyProperty.RegisterAttached("MaxValue", typeof(decimal), typeof(TextBoxBehaviors), new PropertyMetadata(decimal.MaxValue));
        /// <summary>
        /// The number of digits allowed after the first '.', checked in DecimalMatch. It defaults
        /// to 2.
        /// </summary>
        public static readonly DependencyProperty PointLengthProperty =
            DependencyProperty.RegisterAttached("PointLength", typeof(int), typeof(TextBoxBehaviors), new PropertyMetadata(2));


        public static bool GetHotKeyInputEnabel(DependencyObject obj)
        {
            return (bool)obj.GetValue(HotKeyInputEnabelProperty);
        }

        public static void SetHotKeyInputEnabel(DependencyObject obj, bool value)
        {
            obj.SetValue(HotKeyInputEnabelProperty, value);
        }
        /// <summary>
        /// Same add/remove pattern as the other mode callbacks, pairing the numeric text handler
        /// with clipboard blocking.
        /// </summary>
        static void OnIsNumericChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if (d is TextBox textBox)
            {
                if ((bool)e.NewValue)
                {
                    textBox.PreviewTextInput += OnPreviewTextInput;
                    DataObject.AddPastingHandler(textBox, OnPasting);
                    CommandManager.AddPreviewCanExecuteHandler(textBox, OnPreviewCanExecute);
                }
                else
                {
                    textBox.PreviewTextInput -= OnPreviewTextInput;
                    DataObject.RemovePastingHandler(textBox, OnPasting);
                    CommandManager.RemovePreviewCanExecuteHandler(textBox, OnPreviewCanExecute);

                }

            }

        }

        static void OnPreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            Regex regex = new Regex("[^0-9]+"); //非数字字符匹配规则
            var textbox = sender as TextBox;
            // A box holding "0" (ignoring surrounding spaces) rejects input that starts with "0",
            // so "00" can never be typed. This ignores where the caret is.
            if (textbox != null && textbox.Text.Trim() == "0" && e.Text.StartsWith("0") && textbox.Text.Trim() == "0" && e.Text.StartsWith("0"))
            {
                e.Handled = true;
                return;
            }
            else
            {
                // This result is provisional: DecimalMatch below can overwrite it.
                e.Handled = regex.IsMatch((e.Text));// 如果输入不规则，则不让输入
            }


            // DecimalMatch's decimal-places step assigns Handled outright, which is how a "." gets
            // through. For example, with "1" in the box and AllowDecimal true, the "." is first
            // marked handled above. "1." then parses, splits into "1" and "", and 0 > 2 is false,
            // so Handled is reset and the point is inserted.
            DecimalMatch(sender, e);
        }

        /// <summary>
        /// Builds the text the box would hold after the input and rejects it if it has a bad
        /// character, a disallowed point, is not a number, exceeds MaxValue or has too many
        /// decimals.
        /// </summary>
        private static void DecimalMatch(object sender, TextCompositionEventArgs e)
        {
            if (sender is DependencyObject)
            {
                Regex regex = new Regex("[^0-9.]+"); //非数字字符匹配规则
                // Only digits and '.' may pass this stage. The earlier digit-only check has
                // already looked at the same text.
                if (regex.IsMatch((e.Text)))
                {
                    e.Handled = true;
                    return;
                }
                if (sender is TextBox textB)
                {
                    if (!GetAllowDecimal(sender as DependencyObject) && e.Text == ".")
                    {
                        e.Handled = true; return;
                    }
                    string txt = ((e.OriginalSource) as TextBox).Text;
                    string newTxt = "";
                    // The selection is removed first, so typing over a selection is judged on the
                    // result: "123" with "2" selected and "9" typed gives "193".
                    txt = txt.Remove(textB.SelectionStart, textB.SelectionLength);
                    int length = txt.Length;
                    // Insert throws if the index is past the end, so an out-of-range caret rejects
                    // the input instead.
                    if (textB.SelectionStart > length)
                    {
                        e.Handled = true;
                        return;
                    }
                    newTxt = txt.Insert(textB.SelectionStart, e.Text);
                    decimal price;
                    // Parsing uses the current culture's defaults, so a lone "." or an empty
                    // candidate fails and the input is dropped.
                    if (!decimal.TryParse(newTxt, out price))
                    {
                        e.Handled = true;
                        return;
                    }
                    else
                    {
                        // With MaxValue 100 and "10" in the box, typing "5" gives 105, which is
                        // rejected. A box that implements ITextBoxCallback is also told through
                        // OverMaxAction.
                        if (GetMaxValue(textB) < price)
                        {
                            e.Handled = true;
                            if (textB is ITextBoxCallback callback)
                            {
                                callback.OverMaxAction?.Invoke();
                            }
                            return;
                        }
                        // Only the part after the first '.' is counted. With PointLength 2, "3.14"
                        // passes and "3.141" is rejected.
                        var strArr = newTxt.Split('.');
                        if (strArr.Length > 1)
                        {
                            e.Handled = strArr[1].Length > GetPointLength(sender as DependencyObject);
                        }
                    }


                }
            }
        }


        /// <summary>
        /// Shared by several modes: it cancels the paste unless IsNeedCopy is true on the box the
        /// paste targets.
        /// </summary>
        static void OnPasting(object sender, DataObjectPastingEventArgs e)
        {
            if (sender is DependencyObject d && GetIsNeedCopy(d))
            {
                return;
            }
            e.CancelCommand();
        }
        /// <summary>
        /// Paste, copy and cut are reported as unavailable, which stops both keyboard shortcuts and
        /// menu items that go through these commands. Handled ends the query here.
        /// </summary>
        static void OnPreviewCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            if (sender is DependencyObject d && GetIsNeedCopy(d))
            {
                return;
            }
            // limit ability to use clipboard based commands
            if (
                e.Command == ApplicationCommands.Paste ||
                e.Command == ApplicationCommands.Copy ||
                e.Command == ApplicationCommands.Cut)
            {
                e.CanExecute = false;
                e.Handled = true;
            }
        }

        /// <summary>
        /// Letters-and-digits mode, with the same clipboard blocking as the digit modes.
        /// </summary>
        static void OnIsMultipleChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if (d is TextBox textBox)
            {
                if ((bool)e.NewValue)
                {
                    textBox.PreviewTextInput += OnZeroPreviewTextWithLetterInput;
                    DataObject.AddPastingHandler(textBox, OnPasting);
                    CommandManager.AddPreviewCanExecuteHandler(textBox, OnPreviewCanExecute);
                }
                else
                {
                    textBox.PreviewTextInput -= OnZeroPreviewTextWithLetterInput;
                    DataObject.RemovePastingHandler(textBox, OnPasting);
                    CommandManager.RemovePreviewCanExecuteHandler(textBox, OnPreviewCanExecute);

                }

            }

        }

        public static decimal GetMaxValue(DependencyObject obj)
        {
            return (decimal)obj.GetValue(MaxValueProperty);
        }
        public static void SetMaxValue(DependencyObject obj, decimal value)
        {
            obj.SetValue(MaxValueProperty, value);
        }
        public static int GetPointLength(DependencyObject obj)
        {
            return (int)obj.GetValue(PointLengthProperty);
        }
        public static void SetPointLength(DependencyObject obj, int value)
        {
            obj.SetValue(PointLengthProperty, value);
        }

        /// <summary>
        /// 是否启用热键控制（使用快捷键组合）
        /// </summary>
        /// <param name="d"></param>
        /// <param name="e"></param>
        private static void OnHotKeyInputChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            // Hot-key mode works through three handlers. Typed text is always swallowed, key-down
            // writes the pressed combination as the whole text, and focus moves the caret to the
            // end.
            if (d is TextBox textBox)
            {
                if ((bool)e.NewValue)
                {
                    textBox.PreviewTextInput += TextBox_PreviewTextInput;
                    textBox.PreviewKeyDown += TextBox_PreviewKeyDown;
                    textBox.GotFocus += TextBox_GotFocus;
                    DataObject.AddPastingHandler(textBox, OnPasting);
                    CommandManager.AddPreviewCanExecuteHandler(textBox, OnPreviewCanExecute);
                }
                else
                {
                    textBox.PreviewTextInput -= TextBox_PreviewTextInput;
                    textBox.PreviewKeyDown -= TextBox_PreviewKeyDown;
                    textBox.GotFocus -= TextBox_GotFocus;
                    DataObject.RemovePastingHandler(textBox, OnPasting);
                    CommandManager.RemovePreviewCanExecuteHandler(textBox, OnPreviewCanExecute);

                }

            }
        }

        /// <summary>
        /// 文本框获得焦点事件，光标定位到最后
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private static void TextBox_GotFocus(object sender, RoutedEventArgs e)
        {
            var textbox = (TextBox)sender;
            if (!string.IsNullOrEmpty(textbox.Text))
            {
                textbox.SelectionStart = textbox.Text.Length;
            }
        }

        /// <summary>
        /// 预览键盘按下事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private static void TextBox_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            var textbox = (TextBox)sender;
            // Key.None carries no key to record. When Alt is involved, WPF reports Key.System and
            // the real key in SystemKey, which is why the next step picks between them.
            if (e.Key == Key.None)
            {
                return;
            }
            //特殊处理功能键
            var key = e.Key == Key.System ? e.SystemKey : e.Key;
            //屏蔽Tab键
            if (key == Key.Tab)
            {
                e.Handled = true;
                return;
            }
            // Tab is blocked even in a read-only box, but nothing is recorded there.
            if (textbox.IsReadOnly)
            {
                return;
            }
            string hotkeyStr = string.Empty;
            //是否按了组合键（ctrl、shift）
            if (e.KeyboardDevice.Modifiers != ModifierKeys.None)
            {
                // With any modifier held, the modifier text from KeyboardInputHelper starts the
                // string.
                hotkeyStr = KeyboardInputHelper.ModifierKeysConvertToString(e.KeyboardDevice.Modifiers);
            }
            else if (!KeyboardInputHelper.IsFNumberHotKey(key))
            {
                // With no modifier, only keys that KeyboardInputHelper.IsFNumberHotKey accepts are
                // recorded; others leave the text unchanged.
                return;
            }

            // The key name is appended only for keys IsCanUsableHotKey accepts. With a modifier
            // and a rejected key, only the modifier text is shown; with a modifier and an accepted
            // key, the text is the modifier text, a "+", then the key name.
            if (KeyboardInputHelper.IsCanUsableHotKey(key))
            {
                if (!string.IsNullOrEmpty(hotkeyStr))
                {
                    hotkeyStr += "+" + KeyboardInputHelper.GetKeyName(key);
                }
                else
                {
                    hotkeyStr = KeyboardInputHelper.GetKeyName(key);
                }
            }
            // The recorded combination replaces the whole text rather than being appended, and the
            // caret goes to the end.
            if (!string.IsNullOrEmpty(hotkeyStr))
            {
                textbox.Text = hotkeyStr;
                textbox.SelectionStart = textbox.Text.Length;
            }
        }

        /// <summary>
        /// 预览键盘输入事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private static void TextBox_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            // Every character is swallowed, so the box only ever shows what the key-down handler
            // writes.
            e.Handled = true;
        }

        /// <summary>
        /// Set on a Button rather than a TextBox. When it is true, clicking the button clears the
        /// nearest TextBox among its visual ancestors.
        /// </summary>
        public static readonly DependencyProperty IsClearButtonProperty = DependencyProperty.RegisterAttached("IsClearButton", typeof(bool), typeof(TextBoxBehaviors), new PropertyMetadata(false, ClearText));

        public static bool GetIsClearButton(DependencyObject obj)
        {
            return (bool)obj.GetValue(IsClearButtonProperty);
        }
        public static void SetIsClearButton(DependencyObject obj, bool value)
        {
            obj.SetValue(IsClearButtonProperty, value);
        }

        private static void ClearText(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            // The handler is removed before it is added, so repeated true values never attach it
            // twice, and false just removes it.
            if (d is Button button && d != null && e.OldValue != e.NewValue)
            {
                button.Click -= ClearTextClicked;
                if ((bool)e.NewValue)
                {
                    button.Click += ClearTextClicked;
                }
            }
        }

        public static void ClearTextClicked(object sender, System.Windows.RoutedEventArgs e)
        {
            Button button = sender as Button;
            if (button != null)
            {
                // The walk climbs visual parents until it meets a TextBox. If there is none, the
                // click does nothing.
                DependencyObject parent = System.Windows.Media.VisualTreeHelper.GetParent(button);
                while (parent != null && !(parent is TextBox))
                {
                    parent = System.Windows.Media.VisualTreeHelper.GetParent(parent);
                }
                TextBox textBox = parent as TextBox;
                textBox?.Clear();
            }
        }



        /// <summary>
        /// Only blocks a typed "."; it adds no paste or clipboard handling, so other modes on the
        /// same box still decide the rest.
        /// </summary>
        public static readonly DependencyProperty InterceptDecimalPointProperty =
            DependencyProperty.RegisterAttached("InterceptDecimalPoint", typeof(bool), typeof(TextBoxBehaviors), new PropertyMetadata(false, OnInterceptDecimalPointChanged));

        public static bool GetInterceptDecimalPoint(DependencyObject obj)
        {
            return (bool)obj.GetValue(InterceptDecimalPointProperty);
        }

        public static void SetInterceptDecimalPoint(DependencyObject obj, bool value)
        {
            obj.SetValue(InterceptDecimalPointProperty, value);
        }

        private static void OnInterceptDecimalPointChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if (d is TextBox textBox)
            {
                if ((bool)e.NewValue)
                {
                    textBox.PreviewTextInput += TextBox_InterceptDecimalPointPreviewTextInput;
                }
                else
                {
                    textBox.PreviewTextInput -= TextBox_InterceptDecimalPointPreviewTextInput;
                }
            }
        }

        private static void TextBox_InterceptDecimalPointPreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            // Only input whose text is exactly "." is dropped.
            if (sender is TextBox && e.Text == ".")
            {
                e.Handled = true;
            }
        }

        /// <summary>
        /// 定义一个附加属性，用于表示是否应该选中TextBox的内容
        /// </summary>
        public static readonly DependencyProperty IsSelectProperty =
            DependencyProperty.RegisterAttached("IsSelect", typeof(bool), typeof(TextBoxBehaviors), new PropertyMetadata(false, OnIsSelectChanged));

        /// <summary>
        /// 设置TextBox的选中状态
        /// </summary>
        public static void SetIsSelect(DependencyObject element, bool value)
        {
            element.SetValue(IsSelectProperty, value);
        }

        /// <summary>
        /// 获取TextBox的选中状态
        /// </summary>
        public static bool GetIsSelect(DependencyObject element)
        {
            return (bool)element.GetValue(IsSelectProperty);
        }
        /// <summary>
        /// 当IsSelect属性的值发生变化时，处理逻辑
        /// </summary>
        private static void OnIsSelectChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            // Only a change to true acts. Because the callback fires only when the value changes,
            // the property must go back to false before setting true again can select the text a
            // second time.
            if (d is TextBox textBox && (bool)e.NewValue)
            {
                textBox.Dispatcher.Invoke(() =>
                {
                    textBox.Focus();//如果只有SelectAll是无法聚焦，而且要调到UI线程中执行
                    textBox.SelectAll();
                });
            }
        }

        /// <summary>
        /// A separate numeric mode: it turns off the input method, validates each candidate with
        /// IsValidNumericInput, blocks space, and checks pasted text instead of blocking all
        /// pastes.
        /// </summary>
        public static readonly DependencyProperty IsInputDecimalProperty =
        DependencyProperty.RegisterAttached("IsInputDecimal", typeof(bool), typeof(TextBoxBehaviors),
        new PropertyMetadata(false, IsInputDecimalChanged));

        public static bool GetIsInputDecimal(DependencyObject obj)
        {
            return (bool)obj.GetValue(IsInputDecimalProperty);
        }

        public static void SetIsInputDecimal(DependencyObject obj, bool value)
        {
            obj.SetValue(IsInputDecimalProperty, value);
        }

        private static void IsInputDecimalChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if (d is TextBox textBox)
            {
                if ((bool)e.NewValue)
                {
                    // With the input method off, text arrives directly from keys. Turning the mode
                    // off sets it back to enabled.
                    InputMethod.SetIsInputMethodEnabled(textBox, false);
                    textBox.PreviewTextInput += OnInputDecimalPreviewTextInput;
                    textBox.PreviewKeyDown += OnPreviewInputDecimalKeyDown;
                    DataObject.AddPastingHandler(textBox, OnPaste);
                }
                else
                {
                    InputMethod.SetIsInputMethodEnabled(textBox, true);
                    textBox.PreviewTextInput -= OnInputDecimalPreviewTextInput;
                    textBox.PreviewKeyDown -= OnPreviewInputDecimalKeyDown;
                    DataObject.RemovePastingHandler(textBox, OnPaste);
                }
            }
        }

        private static void OnInputDecimalPreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            TextBox textBox = (TextBox)sender;
            // The candidate inserts the input at CaretIndex without removing any selected text.
            if (!IsValidNumericInput(textBox.Text.Insert(textBox.CaretIndex, e.Text), true))
            {
                e.Handled = true;
            }

            // Any character above ASCII is dropped as well, because \d in the pattern would
            // otherwise accept non-ASCII digits such as full-width ones.
            if (e.Text.Any(c => c > 127))
            {
                e.Handled = true;
            }
        }
        private static void OnPreviewInputDecimalKeyDown(object sender, KeyEventArgs e)
        {
            // Space is stopped at key level, so it never reaches the text handler.
            if (e.Key == Key.Space)
            {
                e.Handled = true;
            }
        }
        private static void OnPaste(object sender, DataObjectPastingEventArgs e)
        {
            // Only text-format data is checked; other paste formats are not cancelled here.
            if (e.DataObject.GetDataPresent(DataFormats.Text))
            {
                string pastedText = (string)e.DataObject.GetData(DataFormats.Text);
                string candidate = pastedText;
                if (sender is TextBox textBox)
                {
                    // Unlike typed input, the candidate for a paste replaces the selection. A null
                    // pasted value counts as empty.
                    candidate = textBox.Text.Remove(textBox.SelectionStart, textBox.SelectionLength).Insert(textBox.SelectionStart, pastedText ?? string.Empty);
                }
                // If the whole resulting text fails the pattern, the paste is cancelled outright
                // rather than trimmed.
                if (!IsValidNumericInput(candidate, true))
                {
                    e.CancelCommand();
                }
            }
        }

        /// <summary>
        /// An empty candidate counts as valid so the box can be cleared. The two callers in this
        /// class always pass true for allowDecimal.
        /// </summary>
        private static bool IsValidNumericInput(string input, bool allowDecimal)
        {
            if (string.IsNullOrEmpty(input))
            {
                return true;
            }

            if (allowDecimal)
            {
                // The pattern allows an optional sign, digits, an optional point and at most four
                // decimals. Partial entries such as "-" or "." pass, so a number can be typed one
                // character at a time. "-12.3456" passes, while "12.34567" fails.
                return Regex.IsMatch(input, @"^[-+]?\d*\.?\d{0,4}$|^[-+]?\d+$");
            }
            else
            {
                // Without decimals, the input must be whole digits with an optional leading sign,
                // for example "+42".
                return Regex.IsMatch(input, @"^[-+]?\d+$");
            }
        }
    }
}
