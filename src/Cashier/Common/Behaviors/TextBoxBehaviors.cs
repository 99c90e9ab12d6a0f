/*
 * Restricts what a TextBox accepts through attached properties: each boolean switch attaches
 * static preview handlers when set true and detaches them when set false, and the IsNumeric,
 * IsMoney and HotKeyInputEnabel modes share the paste and clipboard-command blockers. The
 * IsNumeric path filters typed text with a regex, then DecimalMatch rebuilds the text the input
 * would produce and checks it against AllowDecimal, MaxValue and PointLength read from the same
 * box. The IsMoney path tidies a leading '0' or '.' and hands the resulting text to
 * ValidatorHelper. Other switches wire a clear button, drop decimal points, or focus and select a
 * box.
 */
using Cashier.Common.Helper;
using ValidatorHelper = Cashier.UIPro.Controls.ValidatorHelper;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using Key = System.Windows.Input.Key;

namespace Cashier.Common.Behaviors
{
    public static class TextBoxBehaviors
    {
        /// <summary>
        /// Attaching true turns on the digit filter in OnPreviewTextInput; decimals also need
        /// AllowDecimal set on the same box.
        /// </summary>
        public static readonly DependencyProperty IsNumericProperty = DependencyProperty.RegisterAttached(
            "IsNumeric", typeof(bool), typeof(TextBoxBehaviors), new UIPropertyMetadata(false, OnIsNumericChanged));
        public static bool GetIsNumeric(DependencyObject obj)
        {
            return (bool)obj.GetValue(IsNumericProperty);
        }
        public static void SetIsNumeric(DependencyObject obj, bool value)
        {
            obj.SetValue(IsNumericProperty, value);
        }

        public static readonly DependencyProperty IsMoneyProperty = DependencyProperty.RegisterAttached(
            "IsMoney", typeof(bool), typeof(TextBoxBehaviors), new UIPropertyMetadata(false, OnIsMoneyChanged));
        public static bool GetIsMoney(DependencyObject obj)
        {
            return (bool)obj.GetValue(IsMoneyProperty);
        }
        public static void SetIsMoney(DependencyObject obj, bool value)
        {
            obj.SetValue(IsMoneyProperty, value);
        }
        /// <summary>
        /// Setting true subscribes the money handlers and false removes them; because every handler
        /// is a static method, -= matches the delegate added earlier, and a target that is not a
        /// TextBox is ignored.
        /// </summary>
        private static void OnIsMoneyChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var textBox = d as TextBox;

            if (textBox != null)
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
        /// Runs before the key changes the text, so it tidies the current text that
        /// OnPreviewTextInputMoney will then extend.
        /// </summary>
        private static void OnPreviewKeyDownMoney(object sender, KeyEventArgs e)
        {
            // Space is swallowed at key-down so it never reaches the text.
            if (e.Key == Key.Space)
            {
                e.Handled = true;
                return;
            };
            var txt = sender as TextBox;
            // Any key other than a decimal point on a lone '0' empties the box, so typing '7' next
            // yields '7' rather than '07'.
            if (txt.Text == "0" && e.Key != Key.Decimal && e.Key != Key.OemPeriod)//取消手动输入0
            {
                txt.Text = string.Empty;
            }
            else if (txt.Text == ".")
            {
                txt.Text = "0.";
            }
        }

        /// <summary>
        /// Builds the text as it would read after the input and lets ValidatorHelper decide;
        /// setting Handled to true drops the keystroke.
        /// </summary>
        private static void OnPreviewTextInputMoney(object sender, TextCompositionEventArgs e)
        {
            var textBox = sender as TextBox;

            // Repeats the key-down normalisation at the text stage. Example: text '0' with input
            // '5' empties the box, so the candidate below becomes '5'.
            if (textBox.Text == "0" && e.Text != ".")//取消手动输入0
            {
                textBox.Text = string.Empty;
            }
            else if (textBox.Text == ".")
            {
                textBox.Text = "0.";
                // Assigning Text resets the caret, so it is put back at the end; with text '.' and
                // input '5' the candidate becomes '0.5'.
                textBox.CaretIndex = textBox.Text.Length;
            }
            else if (string.IsNullOrWhiteSpace(textBox.Text) && e.Text == ".")
            {
                // The '0.' is written before validation, so for input '.' on an empty box the text
                // already holds '0.' and the candidate checked is '0..'.
                textBox.Text = "0.";
                textBox.CaretIndex = textBox.Text.Length;
            }

            // Remove then Insert at SelectionStart replaces any selection with the input; text
            // '15' with '5' selected and input '8' gives '18'.
            var candidate = textBox.Text.Remove(textBox.SelectionStart, textBox.SelectionLength).Insert(textBox.SelectionStart, e.Text);

            // When the whole text is not selected, the candidate is the text with the input
            // replacing the selection at the caret, and ValidateDecimal judges it. An empty box
            // counts as fully selected, because "" equals "", so IsDecimal2 judges it instead.
            if (textBox.SelectedText != textBox.Text)
            {
                e.Handled = !ValidatorHelper.ValidateDecimal(candidate);
                return;
            }

            // Here the candidate is just e.Text, because removing a selection that covers the
            // whole text leaves an empty string.
            e.Handled = ValidatorHelper.IsDecimal2(candidate) == false;
        }

        /// <summary>
        /// Read only by DecimalMatch; while false, a typed '.' is refused in an IsNumeric box.
        /// </summary>
        public static readonly DependencyProperty AllowDecimalProperty = DependencyProperty.RegisterAttached("AllowDecimal", typeof(bool), typeof(TextBoxBehaviors), new UIPropertyMetadata(false));

        public static bool GetAllowDecimal(DependencyObject obj)
        {
            return (bool)obj.GetValue(AllowDecimalProperty);
        }

        public static void SetAllowDecimal(DependencyObject obj, bool value)
        {
            obj.SetValue(AllowDecimalProperty, value);
        }

        /// <summary>
        /// When true the box ignores typed text and pasting, loses the clipboard commands, swallows
        /// Tab, and puts the caret at the end on focus.
        /// </summary>
        public static readonly DependencyProperty HotKeyInputEnabelProperty = DependencyProperty.RegisterAttached("HotKeyInputEnabel", typeof(bool), typeof(TextBoxBehaviors), new PropertyMetadata(false, OnHotKeyInputChanged));

        public static bool GetHotKeyInputEnabel(DependencyObject obj)
        {
            return (bool)obj.GetValue(HotKeyInputEnabelProperty);
        }

        public static void SetHotKeyInputEnabel(DependencyObject obj, bool value)
        {
            obj.SetValue(HotKeyInputEnabelProperty, value);
        }
        /// <summary>
        /// Same attach and detach pattern as OnIsMoneyChanged, with OnPreviewTextInput as the text
        /// filter.
        /// </summary>
        private static void OnIsNumericChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var textBox = d as TextBox;

            if (textBox != null)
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
        /// The regex first marks any non-digit input as handled; DecimalMatch then adds range and
        /// precision checks and can reset Handled to accept a valid '.'.
        /// </summary>
        private static void OnPreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            var regex = new Regex("[^0-9]+");
            var textBox = sender as TextBox;
            // A second leading zero is refused: with text '0', input starting with '0' is dropped
            // so '00' never forms.
            if (textBox != null && textBox.Text.Trim() == "0" && e.Text.StartsWith("0"))//首位不允许为0
            {
                e.Handled = true;
                return;
            }
            e.Handled = regex.IsMatch(e.Text);
            // DecimalMatch runs last, so whenever it assigns Handled its value wins over the regex
            // result.
            DecimalMatch(sender, e);//小数:目前只用于金额
        }

        /// <summary>
        /// Refuses the input when the resulting text is not a decimal, exceeds MaxValue, or has
        /// more fraction digits than PointLength.
        /// </summary>
        private static void DecimalMatch(object sender, TextCompositionEventArgs e)
        {
            if (sender is DependencyObject dpo)
            {
                // Letters and other symbols are refused outright; digits and '.' go on to the
                // checks below.
                var regex = new Regex("[^0-9.]+");
                if (regex.IsMatch(e.Text))
                {
                    e.Handled = true;
                    return;
                }
                if (sender is TextBox txtBox)
                {
                    if (!GetAllowDecimal(dpo) && e.Text == ".")
                    {
                        e.Handled = true;
                        return;
                    }
                    var hisotryStr = (e.OriginalSource as TextBox).Text;
                    string showText = "";
                    // The selection is removed from the current text first so the input replaces
                    // it, as in OnPreviewTextInputMoney.
                    hisotryStr = hisotryStr.Remove(txtBox.SelectionStart, txtBox.SelectionLength);
                    int maxIndex = hisotryStr.Length;
                    // Keeps the insert index within the shortened text so Insert cannot throw.
                    if (txtBox.SelectionStart > maxIndex)
                    {
                        e.Handled = true;
                        return;
                    }
                    showText = hisotryStr.Insert(txtBox.SelectionStart, e.Text);
                  
                    // Text that does not parse, such as '1.2.' after a second '.', is refused.
                    if (decimal.TryParse(showText, out var decimalValue) == false)
                    {
                        e.Handled = true;
                        return;
                    }

                    // With the default decimal.MaxValue no limit applies; with MaxValue 100,
                    // typing '0' after '10' gives 100 and is kept, and another '0' gives 1000 and
                    // is dropped.
                    if(GetMaxValue(txtBox) < decimalValue)
                    {
                        e.Handled = true;
                        return;
                    }

                    var arry = showText.Split('.');
                    if (arry.Length > 1)
                    {
                        // With PointLength 2, '12.3' plus '4' gives '12.34' and is kept, and
                        // another '5' gives '12.345' and is dropped; '5' plus '.' gives '5.', an
                        // empty fraction, so Handled becomes false and the point is accepted.
                        e.Handled = arry[1].Length > GetPointLength(dpo);
                    }
                }
            }
        }


        /// <summary>
        /// Cancels every paste into a box using one of the restricted modes, so text can only
        /// arrive through the preview text checks.
        /// </summary>
        private static void OnPasting(object sender, DataObjectPastingEventArgs e)
        {
            e.CancelCommand();
        }

        /// <summary>
        /// Disables Copy, Cut and Paste, including their keyboard shortcuts; marking the event
        /// handled ends its routing so the TextBox's own binding does not re-enable them.
        /// </summary>
        private static void OnPreviewCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            if (e.Command == ApplicationCommands.Paste ||
                e.Command == ApplicationCommands.Copy ||
                e.Command == ApplicationCommands.Cut)
            {
                e.CanExecute = false;
                e.Handled = true;
            }
        }

        /// <summary>
        /// Upper bound checked in DecimalMatch; the default decimal.MaxValue leaves input
        /// unbounded.
        /// </summary>
        public static readonly DependencyProperty MaxValueProperty =
            DependencyProperty.RegisterAttached("MaxValue", typeof(decimal), typeof(TextBoxBehaviors), new PropertyMetadata(decimal.MaxValue));

        public static decimal GetMaxValue(DependencyObject obj)
        {
            return (decimal)obj.GetValue(MaxValueProperty);
        }

        public static void SetMaxValue(DependencyObject obj, decimal value)
        {
            obj.SetValue(MaxValueProperty, value);
        }

        /// <summary>
        /// Maximum number of fraction digits DecimalMatch accepts, two by default.
        /// </summary>
        public static readonly DependencyProperty PointLengthProperty =
            DependencyProperty.RegisterAttached("PointLength", typeof(int), typeof(TextBoxBehaviors), new PropertyMetadata(2));

        public static int GetPointLength(DependencyObject obj)
        {
            return (int)obj.GetValue(PointLengthProperty);
        }

        public static void SetPointLength(DependencyObject obj, int value)
        {
            obj.SetValue(PointLengthProperty, value);
        }

        /// <summary>
        /// Attaches the hotkey-mode handlers and the shared paste blockers; false detaches the same
        /// set.
        /// </summary>
        private static void OnHotKeyInputChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var textBox = d as TextBox;

            if (textBox != null)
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
        /// Moves the caret past the last character when the box gets focus with text in it.
        /// </summary>
        private static void TextBox_GotFocus(object sender, RoutedEventArgs e)
        {
            if (sender is TextBox textBox && textBox.Text.IsNotNullAndEmpty())
                textBox.SelectionStart = textBox.Text.Length;
        }

        /// <summary>
        /// Key.None is ignored, and a read-only box lets keys other than Tab pass untouched.
        /// </summary>
        private static void TextBox_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if(sender is TextBox textBox)
            {
                if (e.Key == Key.None)
                    return;

                // A key pressed with Alt arrives as Key.System with the real key in SystemKey, so
                // Tab is caught with or without Alt and swallowed, keeping focus in the box.
                if ((e.Key == Key.System ? e.SystemKey : e.Key) == Key.Tab)
                {
                    e.Handled = true;
                    return;
                }

                if (textBox.IsReadOnly)
                    return;

                string keyValue = string.Empty;

                if (keyValue.IsNotNullAndEmpty())
                {
                    textBox.Text = keyValue;
                    textBox.SelectionStart = textBox.Text.Length;
                }
            }
        }

        /// <summary>
        /// Drops every typed character, so the text changes only through code.
        /// </summary>
        private static void TextBox_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            e.Handled = true;
        }

        /// <summary>
        /// Set on a Button inside a TextBox's visual tree; a click clears that TextBox.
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
            if (d is Button btn && e.OldValue != e.NewValue)
            {
                // Unsubscribing first keeps at most one Click handler, even if the property is set
                // true twice.
                btn.Click -= ClearTextClicked;
                if ((bool)e.NewValue)
                {
                    btn.Click += ClearTextClicked;
                }
            }
        }

        public static void ClearTextClicked(object sender, RoutedEventArgs e)
        {
            if (sender is Button btn)
            {
                var parent = VisualTreeHelper.GetParent(btn);
                // Walks up the visual tree until it reaches a TextBox ancestor, whose Clear is
                // then called.
                while (!(parent is TextBox))
                {
                    parent = VisualTreeHelper.GetParent(parent);
                }
                if (parent is TextBox textBox)
                {
                    textBox.Clear();
                }
            }
        }

        /// <summary>
        /// When true the box refuses a typed '.', independent of the other modes.
        /// </summary>
        public static readonly DependencyProperty InterceptDecimalPointProperty = DependencyProperty.RegisterAttached("InterceptDecimalPoint", typeof(bool), typeof(TextBoxBehaviors), new PropertyMetadata(false, OnInterceptDecimalPointChanged));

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
            var textBox = d as TextBox;

            if (textBox != null)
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
            if (sender is TextBox textBox)
            {
                if (string.Equals(e.Text, "."))
                {
                    e.Handled = true;
                }
            }
        }

        /// <summary>
        /// Setting true focuses the box and selects all its text; setting false does nothing, so
        /// the value must go back to false before true fires again.
        /// </summary>
        public static readonly DependencyProperty IsSelectProperty = DependencyProperty.RegisterAttached("IsSelect", typeof(bool), typeof(TextBoxBehaviors),new PropertyMetadata(false, OnIsSelectChanged));
        public static void SetIsSelect(DependencyObject element, bool value) => element.SetValue(IsSelectProperty, value);

        public static bool GetIsSelect(DependencyObject element) => (bool)element.GetValue(IsSelectProperty);


        private static void OnIsSelectChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if (d is TextBox textBox && (bool)e.NewValue)
                textBox.Dispatcher.Invoke(() =>
                {
                    textBox.Focus();
                    textBox.SelectAll();
                });
        }
    }
}
