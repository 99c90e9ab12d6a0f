/*
 * A text box that accepts only numbers. Every typed or pasted change is checked against the text
 * it would produce, and the text is normalised when focus leaves. IsValidInput gates input by
 * leading zeros, decimal places, parseability and MaxValue, with AllowEmpty letting empty text
 * pass. ValidateAndFormatText clamps to MaxValue, rounds to DecimalPlaces and strips trailing
 * zeros. IsFocusStyle and TrailingText are only stored as dependency properties here.
 */
using Cashier.UIPro.Controls;
using System;
using System.Globalization;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Cashier.UIPro.Controls;

/// <summary>
/// 输入框
/// </summary>
public class NumericTextBox : CyTextBox
{
    public static readonly DependencyProperty IsFocusStyleProperty;
    public static readonly DependencyProperty TrailingTextProperty;
    public static readonly DependencyProperty MaxValueProperty;
    public static readonly DependencyProperty DecimalPlacesProperty;
    public static readonly DependencyProperty AllowEmptyProperty;

    /// <summary>
    /// Defaults are DecimalPlaces 2 and AllowEmpty true, and MaxValue null means no upper bound.
    /// </summary>
    static NumericTextBox()
    {
        IsFocusStyleProperty = DependencyProperty.Register(
            "IsFocusStyle",
            typeof(bool),
            typeof(NumericTextBox),
            new PropertyMetadata(false));

        TrailingTextProperty = DependencyProperty.Register(
            "TrailingText",
            typeof(string),
            typeof(NumericTextBox),
            new PropertyMetadata(""));

        MaxValueProperty = DependencyProperty.Register(
            "MaxValue",
            typeof(double?),
            typeof(NumericTextBox),
            new PropertyMetadata(null));

        DecimalPlacesProperty = DependencyProperty.Register(
            "DecimalPlaces",
            typeof(int),
            typeof(NumericTextBox),
            new PropertyMetadata(2));

        AllowEmptyProperty = DependencyProperty.Register(
            "AllowEmpty",
            typeof(bool),
            typeof(NumericTextBox),
            new PropertyMetadata(true));

        // The default style key is TextBox, so the control takes TextBox's default style instead
        // of looking for one of its own.
        DefaultStyleKeyProperty.OverrideMetadata(typeof(NumericTextBox), new FrameworkPropertyMetadata(typeof(TextBox)));
    }

    public NumericTextBox()
    {
        // 禁用输入法
        InputMethod.SetIsInputMethodEnabled(this, false);

        // 注册输入事件
        PreviewTextInput += NumericTextBox_PreviewTextInput;

        // 注册粘贴和失去焦点事件
        DataObject.AddPastingHandler(this, OnPaste);
        LostFocus += NumericTextBox_LostFocus;
    }

    /// <summary>
    /// 是否开启Focus样式
    /// </summary>
    public bool IsFocusStyle
    {
        get { return (bool)GetValue(IsFocusStyleProperty); }
        set { SetValue(IsFocusStyleProperty, value); }
    }

    /// <summary>
    /// 单位
    /// </summary>
    public string TrailingText
    {
        get { return (string)GetValue(TrailingTextProperty); }
        set { SetValue(TrailingTextProperty, value); }
    }

    /// <summary>
    /// 最大值
    /// </summary>
    public double? MaxValue
    {
        get { return (double?)GetValue(MaxValueProperty); }
        set { SetValue(MaxValueProperty, value); }
    }

    /// <summary>
    /// 小数位数
    /// </summary>
    public int DecimalPlaces
    {
        get { return (int)GetValue(DecimalPlacesProperty); }
        set { SetValue(DecimalPlacesProperty, value); }
    }

    /// <summary>
    /// 是否允许为空
    /// </summary>
    public bool AllowEmpty
    {
        get { return (bool)GetValue(AllowEmptyProperty); }
        set { SetValue(AllowEmptyProperty, value); }
    }

    /// <summary>
    /// 输入验证事件
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void NumericTextBox_PreviewTextInput(object sender, TextCompositionEventArgs e)
    {
        // 在输入时验证输入
        var textBox = sender as TextBox;
        // The candidate replaces the current selection with the typed text, e.g. Text "12.3" with
        // the caret at the end and "4" typed gives "12.34"; setting Handled to true discards the
        // keystroke when the candidate fails.
        string input = textBox.Text.Remove(textBox.SelectionStart, textBox.SelectionLength);
        input = input.Insert(textBox.SelectionStart, e.Text);
        e.Handled = !IsValidInput(input);
    }

    /// <summary>
    /// 粘贴事件
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void OnPaste(object sender, DataObjectPastingEventArgs e)
    {
        // 在粘贴时验证输入
        if (e.DataObject.GetDataPresent(typeof(string)))
        {
            // Checks the text as it would be with the pasted string in place of the selection.
            // Clipboard data that is not a string is always rejected.
            string pastedText = (string)e.DataObject.GetData(typeof(string));
            if (!IsValidInput(Text.Remove(SelectionStart, SelectionLength).Insert(SelectionStart, pastedText ?? string.Empty)))
            {
                e.CancelCommand();
            }
        }
        else
        {
            e.CancelCommand();
        }
    }

    private void NumericTextBox_LostFocus(object sender, RoutedEventArgs e)
    {
        // 在LostFocus时验证数字和格式化文本
        ValidateAndFormatText();
    }

    protected override void OnPreviewKeyDown(KeyEventArgs e)
    {
        // 允许退格、删除、左右方向、Tab和回车键
        if (e.Key == Key.Back || e.Key == Key.Delete || e.Key == Key.Left || e.Key == Key.Right || e.Key == Key.Tab || e.Key == Key.Enter)
        {
            // These editing keys skip the base handler and stay unhandled so the TextBox acts on
            // them; deletions never pass through IsValidInput, since only text input and paste are
            // checked.
            e.Handled = false;
        }
        else
        {
            base.OnPreviewKeyDown(e);
        }
    }

    /// <summary>
    /// 是否是正确的数字
    /// </summary>
    /// <param name="input"></param>
    /// <returns></returns>
    private bool IsValidInput(string input)
    {
        // 如果允许为空且输入为空字符串，则返回true
        if (string.IsNullOrEmpty(input) && AllowEmpty)
        {
            return true;
        }

        // 1、不许是0打头正整数
        if (Regex.IsMatch(input, @"^0[0-9]") && input.Length > 1) 
        {
            // For example "05" is rejected, while "0" and "0.5" go on to the later checks.
            return false;
        }
        if (DecimalPlaces == 0)
        {
            // 2、小数位数为0时，不允许带小数点
            if (!Regex.IsMatch(input, $@"^-?\d*(\d{{0,{DecimalPlaces}}})?$"))
            {
                // With DecimalPlaces 0 the pattern has no place for a point, so "3." fails here.
                return false;
            }
        }

        // 3、小数位数不允许超过DecimalPlaces位
        if (!Regex.IsMatch(input, $@"^-?\d*(\.\d{{0,{DecimalPlaces}}})?$"))
        {
            // With the default DecimalPlaces 2, "1.23" and "1." pass the pattern while "1.234"
            // fails.
            return false;
        }

        // 4、不允许超过最大值
        if (double.TryParse(input, NumberStyles.Any, CultureInfo.CurrentCulture, out double value))
        {
            // 如果最大值不为null，则验证输入值不大于最大值
            if (this.MaxValue.HasValue)
            {
                // Example: with MaxValue 100, typing the last digit of "1000" is refused because
                // the candidate parses to 1000.
                if (value > this.MaxValue.Value)
                {
                    // 如果输入值大于最大值，则返回false
                    return false;
                }
            }
            return true;  // 数值合法
        }
        return false;  // 数值不合法
    }

    /// <summary>
    /// 验证和格式化文本
    /// </summary>
    private void ValidateAndFormatText()
    {
        // 如果允许为空且文本框内容为空，则返回
        if (string.IsNullOrEmpty(this.Text) && AllowEmpty)
        {
            return;
        }

        // 尝试解析文本框中的值并格式化
        if (double.TryParse(this.Text, NumberStyles.Any, CultureInfo.CurrentCulture, out double value))
        {
            // 如果最大值不为null，则验证输入值不大于最大值
            if (this.MaxValue.HasValue)
            {
                // An over-range value is replaced by MaxValue formatted the same way, e.g.
                // MaxValue 99.5 with DecimalPlaces 2 turns "150" into "99.50" and then "99.5".
                if (value > this.MaxValue.Value)
                {
                    // 如果输入值大于最大值，则设置为最大值
                    this.Text = this.MaxValue.Value.ToString($"F{DecimalPlaces}"); // 保留DecimalPlaces位小数
                    this.Text = RemoveTrailingZeros(Text);
                    return;
                }
            }

            // 保留DecimalPlaces位小数
            this.Text = value.ToString($"F{DecimalPlaces}");
            // Rounding then trimming: "12.5" becomes "12.50" and then "12.5", and "3.004" becomes
            // "3.00" and then "3".
            this.Text = RemoveTrailingZeros(Text);
        }
        else
        {
            // 如果文本不合法，则设置为不允许为空时的默认值（通常为0）
            if (!AllowEmpty)
            {
                this.Text = "0";
            }
            else
            {
                this.Text = string.Empty;
            }
        }
    }

    /// <summary>
    /// 移除字符串中的末尾零
    /// </summary>
    /// <param name="numberString"></param>
    /// <returns></returns>
    private string RemoveTrailingZeros(string numberString)
    {
        // Trimming happens only when there is a decimal point, so "100" stays intact, while "3.00"
        // loses its zeros and then its point to become "3".
        if (string.IsNullOrEmpty(numberString) || numberString.IndexOf('.') < 0)
        {
            return numberString;
        }

        return numberString.TrimEnd('0').TrimEnd('.');
    }
}
