/*
 * Attached properties that restrict and reshape what users can type into WPF TextBoxes: numeric
 * and money entry, a hotkey capture mode, a decimal-point blocker, a clear-text button and a
 * focus-and-select trigger. Each boolean property's change callback subscribes its preview
 * handlers when set to true and unsubscribes them when set to false, so the behaviour follows the
 * property value. The numeric path runs OnPreviewTextInput and then DecimalMatch, which read the
 * AllowDecimal, MaxValue and PointLength values from the same TextBox at every keystroke. The
 * money path validates through ValidatorHelper instead. The numeric, money and hotkey modes share
 * one paste canceller and one command filter that disables paste, copy and cut.
 */
using System;
using System.Linq;
using System.Text.RegularExpressions;
using Cashier.Common.Helper;
using Cashier.UI.Common;
using Cashier.UI.Controls;
using Cashier.UIPro.Controls;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Cashier.UI.Behavior
{
    /// <summary>
    /// 附加属性
    /// </summary>
    public static class TextBoxBehaviors
    {
        /// <summary>
        /// 是否拦截输入值非数字类型  
        /// </summary>
        public static readonly DependencyProperty IsNumericProperty =
            DependencyProperty.RegisterAttached(
            "IsNumeric",
            typeof(bool),
            typeof(TextBoxBehaviors),
            new UIPropertyMetadata(false, OnIsNumericChanged));

        public static bool GetIsNumeric(DependencyObject obj)
        {
            return (bool)obj.GetValue(IsNumericProperty);
        }

        public static void SetIsNumeric(DependencyObject obj, bool value)
        {
            obj.SetValue(IsNumericProperty, value);
        }


        /// <summary>
        /// When true on a TextBox, switches on money entry: a key-down handler and a text-input
        /// handler, plus the shared paste and clipboard blockers; elements that are not TextBoxes
        /// are ignored by the callback.
        /// </summary>
        public static readonly DependencyProperty IsMoneyProperty =
               DependencyProperty.RegisterAttached(
               "IsMoney",
               typeof(bool),
               typeof(TextBoxBehaviors),
               new UIPropertyMetadata(false, OnIsMoneyChanged));

        public static bool GetIsMoney(DependencyObject obj)
        {
            return (bool)obj.GetValue(IsMoneyProperty);
        }

        public static void SetIsMoney(DependencyObject obj, bool value)
        {
            obj.SetValue(IsMoneyProperty, value);
        }
        private static void OnIsMoneyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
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
        /// Normalises the box before each key press reaches the text. A lone "0" is cleared on any
        /// key except the two decimal-point keys, so typing 5 into "0" gives "5" rather than "05".
        /// This also fires for keys such as Backspace or the arrows, which leave the box empty. A
        /// lone "." becomes "0." so the value gets a leading zero.
        /// </summary>
        private static void OnPreviewKeyDownMoney(object sender, KeyEventArgs e)
        {
            // Space is swallowed here at key-down and never reaches the text.
            if (e.Key == Key.Space)
            {
                e.Handled = true;
                return;
            }
            else if (sender is TextBox textBox)
            {
                if (textBox.Text == "0" && e.Key != Key.Decimal && e.Key != Key.OemPeriod)
                {
                    textBox.Text = string.Empty;
                }
                else if (textBox.Text == ".")
                {
                    textBox.Text = "0.";
                }
            }
        }

        /// <summary>
        /// Repeats the key-down normalisation for the typed text itself, then decides whether the
        /// composed text may be inserted; setting e.Handled to true drops the typed characters.
        /// </summary>
        private static void OnPreviewTextInputMoney(object sender, TextCompositionEventArgs e)
        {
            if (sender is TextBox textBox)
            {
                if (textBox.Text == "0" && e.Text != ".")
                {
                    textBox.Text = string.Empty;
                }
                else if (textBox.Text == ".")
                {
                    textBox.Text = "0.";
                }
                else if (string.IsNullOrWhiteSpace(textBox.Text) && e.Text == ".")
                {
                    // On an empty or blank box a typed "." first turns the text into "0." with the
                    // caret at the end, so the candidate built below from this new text is "0..".
                    textBox.Text = "0.";
                    textBox.CaretIndex = textBox.Text.Length;
                }

                // Two validators apply: ValidateDecimal while part of the text is unselected,
                // IsDecimal2 when all of it is selected. Both receive the text as it will be once
                // the selection is replaced by the typed characters.
                var newText = textBox.Text.Remove(textBox.SelectionStart, textBox.SelectionLength).Insert(textBox.SelectionStart, e.Text);
                // An empty box counts as fully selected, because its SelectedText and Text are
                // both empty, so the first character typed into it goes through IsDecimal2.
                if (textBox.SelectedText != textBox.Text)
                {
                    e.Handled = !ValidatorHelper.ValidateDecimal(newText);
                }
                else
                {
                    e.Handled = !ValidatorHelper.IsDecimal2(newText);
                }
            }
        }


        /// <summary>
        /// Read only by DecimalMatch at each keystroke and has no change callback, so a new value
        /// affects the next character typed. The default false rejects "." in numeric mode.
        /// </summary>
        public static readonly DependencyProperty AllowDecimalProperty =
             DependencyProperty.RegisterAttached(
             "AllowDecimal",
             typeof(bool),
            typeof(TextBoxBehaviors),
             new UIPropertyMetadata(false));

        public static bool GetAllowDecimal(DependencyObject obj)
        {
            return (bool)obj.GetValue(AllowDecimalProperty);
        }

        public static void SetAllowDecimal(DependencyObject obj, bool value)
        {
            obj.SetValue(AllowDecimalProperty, value);
        }

        /// <summary>
        /// 是否开启热键模式，true时activity 相应对应快捷键
        /// </summary>
        public static readonly DependencyProperty HotKeyInputEnabelProperty =
            DependencyProperty.RegisterAttached("HotKeyInputEnabel", typeof(bool),
            typeof(TextBoxBehaviors), new PropertyMetadata(false, OnHotKeyInputChanged));

        public static bool GetHotKeyInputEnabel(DependencyObject obj)
        {
            return (bool)obj.GetValue(HotKeyInputEnabelProperty);
        }

        public static void SetHotKeyInputEnabel(DependencyObject obj, bool value)
        {
            obj.SetValue(HotKeyInputEnabelProperty, value);
        }

        private static void OnIsNumericChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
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

        /// <summary>
        /// First pass for numeric mode. A "0" typed into a box holding just "0" (surrounding spaces
        /// ignored) is refused outright. Otherwise any non-digit marks the input handled, and
        /// DecimalMatch refines that decision.
        /// </summary>
        private static void OnPreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            Regex regex = new Regex("[^0-9]+");
            if (sender is TextBox && ((TextBox)sender).Text.Trim() == "0" && e.Text.StartsWith("0")
                && ((TextBox)sender).Text.Trim() == "0" && e.Text.StartsWith("0"))
            {
                e.Handled = true;
                return;
            }
            

            // This result is provisional. DecimalMatch may overwrite it, so a "." flagged here is
            // allowed again when the candidate text passes the decimal-places check.
            e.Handled = regex.IsMatch(e.Text);
            DecimalMatch(sender, e);
        }



        /// <summary>
        /// Builds the text the box would hold once the input replaces the current selection, and
        /// rejects it if it is not a decimal, exceeds MaxValue or has more fraction digits than
        /// PointLength. When the candidate has no ".", e.Handled keeps the caller's value. Example
        /// with PointLength 2: text "12.34", caret at the end, typing "5" gives "12.345", whose
        /// fraction "345" has 3 digits, so it is refused.
        /// </summary>
        private static void DecimalMatch(object sender, TextCompositionEventArgs e)
        {
            if (sender is DependencyObject targetContoller)
            {
                // Digits and "." pass this filter; anything else is refused before the candidate
                // text is built.
                Regex regex = new Regex("[^0-9.]+");
                if (regex.IsMatch(e.Text))
                {
                    e.Handled = true;
                    return;
                }
                var isAllowDecimal = GetAllowDecimal(targetContoller);
                if (sender is TextBox textBox)
                {
                    //判断不允许出现“.”
                    if (!isAllowDecimal && e.Text == ".")
                    {
                        e.Handled = true;
                        return;
                    }

                    //获取输入后的最终内容
                    string oldTxt = (e.OriginalSource as TextBox).Text;
                    string newTxt = "";

                    //模拟选中并删除（可能是删除多个字符或者选中光标后一个字符）
                    oldTxt = oldTxt.Remove(textBox.SelectionStart, textBox.SelectionLength);

                    //判断如果光标位置已经超过字符长度则不允许输入
                    var remainingLength = oldTxt.Length;
                    if (textBox.SelectionStart > remainingLength)
                    {
                        e.Handled = true;
                        return;
                    }

                    //模拟保存加入输入文字转化为字符型
                    newTxt = oldTxt.Insert(textBox.SelectionStart, e.Text);

                    // A candidate that decimal.TryParse cannot read, such as "1.2." with two
                    // points, is refused here.
                    if (!decimal.TryParse(newTxt, out var money))
                    {
                        e.Handled = true;
                        return;
                    }

                    // MaxValue defaults to decimal.MaxValue, so no limit applies unless one is
                    // set. On overflow the input is dropped, and a TextBox implementing
                    // ITextBoxCallback has its OverMaxAction raised. Example: MaxValue 100, text
                    // "99", typing "9" gives 999, which is above 100.
                    if (GetMaxValue(textBox) < money)
                    {
                        e.Handled = true;
                        if (textBox is ITextBoxCallback callback)
                        {
                            callback.OverMaxAction?.Invoke();
                        }
                        return;
                    }

                    //已经存在".",则计数
                    string[] haveArray = newTxt.Split('.');

                    //判断小数点后几位
                    if (haveArray.Length > 1)
                    {
                        //禁止输入超过配置的小数点位数
                        e.Handled = haveArray[1].Length > GetPointLength(targetContoller);
                    }
                }
            }
        }

        /// <summary>
        /// Cancels every paste into the box, so clipboard text never skips the per-keystroke
        /// checks.
        /// </summary>
        private static void OnPasting(object sender, DataObjectPastingEventArgs e)
        {
            e.CancelCommand();
        }

        /// <summary>
        /// Marks Paste, Copy and Cut as unavailable on the box, which also disables their keyboard
        /// shortcuts and context-menu entries; other commands are left alone.
        /// </summary>
        private static void OnPreviewCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            if (e.Command == ApplicationCommands.Paste || e.Command == ApplicationCommands.Copy ||
                e.Command == ApplicationCommands.Cut)
            {
                e.CanExecute = false;
                e.Handled = true;
            }
        }

        /// <summary>
        /// 控制最大输入值
        /// </summary>
        public static readonly DependencyProperty MaxValueProperty =
            DependencyProperty.RegisterAttached("MaxValue", typeof(decimal),
            typeof(TextBoxBehaviors), new PropertyMetadata(decimal.MaxValue));

        public static decimal GetMaxValue(DependencyObject obj)
        {
            return (decimal)obj.GetValue(MaxValueProperty);
        }

        public static void SetMaxValue(DependencyObject obj, decimal value)
        {
            obj.SetValue(MaxValueProperty, value);
        }

        /// <summary>
        /// 控制小数点输入后最大精确度
        /// </summary>
        public static readonly DependencyProperty PointLengthProperty =
            DependencyProperty.RegisterAttached("PointLength", typeof(int),
            typeof(TextBoxBehaviors), new PropertyMetadata(2));

        /// <summary>
        /// The default is 2. DecimalMatch compares it with the number of digits after the point.
        /// </summary>
        public static int GetPointLength(DependencyObject obj)
        {
            return (int)obj.GetValue(PointLengthProperty);
        }

        public static void SetPointLength(DependencyObject obj, int value)
        {
            obj.SetValue(PointLengthProperty, value);
        }

        /// <summary>
        /// 判断激活事件
        /// </summary>
        /// <param name="d"></param>
        /// <param name="e"></param>
        private static void OnHotKeyInputChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if (d is TextBox textBox)
            {
                if ((bool)e.NewValue)
                {
                    // Every typed character is swallowed, so the box's text changes only when
                    // TextBox_PreviewKeyDown writes a key-combination string into it.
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
        /// Places the caret after any existing combination text when the box gains focus; an empty
        /// box is left as it is.
        /// </summary>
        private static void TextBox_GotFocus(object sender, RoutedEventArgs e)
        {

            if (sender is TextBox textBox)
            {
                if (textBox.Text != null && textBox.Text.Any())
                {
                    textBox.SelectionStart = textBox.Text.Length; // Set the cursor at the end
                }
            }
        }

        /// <summary>
        /// Turns the pressed keys into a combination string and writes it into the box, replacing
        /// what was there. With a modifier held, the string starts from
        /// ModifierKeysConvertToString; without one, only F1 to F12 get past the early return. A
        /// letter, digit or numpad digit is then appended after "+", so Ctrl+S writes "Ctrl+S" and
        /// pressing Ctrl alone writes "Ctrl".
        /// </summary>
        private static void TextBox_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (sender is TextBox textBox)
            {
                if (e.Key == Key.None)
                {
                    return;
                }
                // Keys pressed with Alt arrive as Key.System, and the real key is in SystemKey.
                Key key = e.Key == Key.System ? e.SystemKey : e.Key;
                if (key == Key.Tab)
                {
                    // Tab is consumed so that it does not move focus out of the box while keys are
                    // being captured.
                    e.Handled = true;
                    return;
                }
                // A read-only box still swallows Tab but records nothing.
                if (textBox.IsReadOnly)
                {
                    return;
                }
                string modifierKeyStr = string.Empty;
                // modifierKeys(ctrl or shift or alt) + singlekey
                if (e.KeyboardDevice.Modifiers > ModifierKeys.None)
                {
                    modifierKeyStr = KeyboardInputHelper.ModifierKeysConvertToString(e.KeyboardDevice.Modifiers);
                }
                // single key
                else if (!KeyboardInputHelper.IsFNumberHotKey(key))
                {
                    return;
                }
                // 排除一些按键，有些东西和功能冲突
                if (KeyboardInputHelper.IsCanUsableHotKey(key))
                {
                    // modifierKeyStrKeys + collbinKeys
                    if (modifierKeyStr != null && modifierKeyStr.Any())
                    {
                        modifierKeyStr = $"{modifierKeyStr}+{KeyboardInputHelper.GetKeyName(key)}";
                    }
                    else
                    {
                        modifierKeyStr = KeyboardInputHelper.GetKeyName(key);
                    }
                }
                if (modifierKeyStr != null && modifierKeyStr.Any())
                {
                    textBox.Text = modifierKeyStr;
                    textBox.SelectionStart = textBox.Text.Length; // Set the cursor at the end
                }
            }
        }

        private static void TextBox_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            e.Handled = true;
        }

        /// <summary>
        /// 控制是否显示清除文字按钮
        /// </summary>
        public static readonly DependencyProperty IsClearButtonProperty =
              DependencyProperty.RegisterAttached(
              "IsClearButton",
              typeof(bool),
              typeof(TextBoxBehaviors),
          new PropertyMetadata(false, ClearText));

        public static bool GetIsClearButton(DependencyObject obj)
        {
            return (bool)obj.GetValue(IsClearButtonProperty);
        }

        public static void SetIsClearButton(DependencyObject obj, bool value)
        {
            obj.SetValue(IsClearButtonProperty, value);
        }

        /// <summary>
        /// Always unhooks before hooking, so toggling the property never attaches ClearTextClicked
        /// twice. Only Buttons are affected.
        /// </summary>
        private static void ClearText(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if ((d is Button && d != null) && e.OldValue != e.NewValue)
            {
                Button button = (Button)d;
                button.Click -= ClearTextClicked;
                if ((bool)e.NewValue)
                {
                    button.Click += ClearTextClicked;
                }
            }
        }

        /// <summary>
        /// Climbs the button's visual parents until it reaches a TextBox and clears it. The button
        /// must therefore sit inside a TextBox's visual tree, such as in its template.
        /// </summary>
        public static void ClearTextClicked(object sender, RoutedEventArgs e)
        {
            if (sender is Button)
            {
                DependencyObject depObj = System.Windows.Media.VisualTreeHelper.GetParent((Button)sender);
                while (!(depObj is TextBox))
                    depObj = System.Windows.Media.VisualTreeHelper.GetParent(depObj);
                if (depObj is TextBox)
                {
                    ((TextBox)depObj).Clear();
                }

            }
        }

        #region InterceptDecimalPoint
        /// <summary>
        /// When true, only a typed "." is refused; digits and other characters are not filtered by
        /// this property.
        /// </summary>
        public static readonly DependencyProperty InterceptDecimalPointProperty =
           DependencyProperty.RegisterAttached("InterceptDecimalPoint", typeof(bool),
               typeof(TextBoxBehaviors), new PropertyMetadata(false, OnInterceptDecimalPointChanged));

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
            if (sender is TextBox textBox && e.Text == ".")
            {
                e.Handled = true;
            }
        }
        #endregion

        #region IsSelect
        /// <summary>
        /// Acts as a trigger: setting it to true focuses the TextBox and selects all of its text.
        /// The callback fires only when the value changes, so the property must go back to false
        /// before another true takes effect; setting it to false does nothing else.
        /// </summary>
        public static readonly DependencyProperty IsSelectProperty =
            DependencyProperty.RegisterAttached("IsSelect", typeof(bool), typeof(TextBoxBehaviors),
                new PropertyMetadata(false, OnIsSelectChanged)); 
        
        public static void SetIsSelect(DependencyObject element, bool value)
        {
            element.SetValue(IsSelectProperty, value);
        }

        public static bool GetIsSelect(DependencyObject element)
        {
            return (bool)element.GetValue(IsSelectProperty);
        }

        private static void OnIsSelectChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        { 
            if (d is TextBox textBox)
            {
                if ((bool)e.NewValue)
                {
                    // Dispatcher.Invoke runs synchronously, so focus and selection are applied
                    // before the callback returns.
                    textBox.Dispatcher.Invoke(() =>
                    {
                        textBox.Focus();
                        textBox.SelectAll();
                    });
                }
            }
            
        }
        #endregion
    }
}
