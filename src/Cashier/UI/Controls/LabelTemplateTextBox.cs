/*
 * A numeric stepper text box: template parts PART_Plus and PART_Reduce step the number up or down
 * by its smallest shown decimal place, and an inner PART_Text hands focus to the outer box, whose
 * border turns the main brush while focused and a fixed light colour otherwise.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using Cashier.Common.Util;

namespace Cashier.UI.Controls;

public class LabelTemplateTextBox : TextBox
{
    private CustomButton? PART_Plus;
    private Border? PART_PlusBorder;
    private CustomButton? PART_Reduce;
    private TextBox? PART_Text;
    public Visibility unitVisibility {get;set;}
    public override void OnApplyTemplate()
    {
        base.OnApplyTemplate();
        // Each part is looked up only while its field is null, so handlers are attached once even
        // if the template is applied again.
        if (PART_Plus == null)
        {
            PART_Plus = GetTemplateChild("PART_Plus") as CustomButton;
            if (PART_Plus != null) PART_Plus.Click += PART_Plus_Click;
        }

        if (PART_PlusBorder == null)
        {
            // The same part name is also tried as a Border, so a template may supply PART_Plus as
            // either a CustomButton or a clickable Border.
            PART_PlusBorder = GetTemplateChild("PART_Plus") as Border;
            if (PART_PlusBorder != null) PART_PlusBorder.MouseLeftButtonUp += PART_Plus_Click;
        }

        if (PART_Reduce == null)
        {
            PART_Reduce = GetTemplateChild("PART_Reduce") as CustomButton;
            if (PART_Reduce != null) PART_Reduce.Click += PART_Reduce_Click;
        }
        if (PART_Text == null)
        {
            PART_Text = GetTemplateChild("PART_Text") as TextBox;

            if (PART_Text != null)
            {
                PART_Text.GotFocus += PART_Text_GotFocus;
                PART_Text.LostFocus += PART_Text_LostFocus;
            }
        }
    }
    protected override void OnGotFocus(RoutedEventArgs e)
    {
        this.BorderBrush = ResourceUtil.GetMainBrush();
        base.OnGotFocus(e);
    }

    protected override void OnLostFocus(RoutedEventArgs e)
    {
        this.BorderBrush = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#FFD0D9E8"));
        base.OnLostFocus(e);
    }

    // 减号事件
    private void PART_Reduce_Click(object sender, RoutedEventArgs e)
    {
        // Unparsable text yields 0. Values at or below 0 are not reduced, so "0" stays "0" while
        // "0.5" becomes "0.4".
        decimal.TryParse(Text, out var val);
        if (val > 0) val -= GetChangeValue(val);

        SetTextNextInput(val.ToString());
    }

    // 加号事件
    private void PART_Plus_Click(object sender, RoutedEventArgs e)
    {
        decimal.TryParse(Text, out var val);
        val += GetChangeValue(val);
        SetTextNextInput(val.ToString());
    }

    private decimal GetChangeValue(decimal value)
    {
        // decimal keeps trailing zeros, so "12.50" gives 2 digits after the dot and a step of 0.01
        // (12.51 after plus); "3" gives a step of 1.
        var valueStr = value.ToString();
        var dotIndex = valueStr.LastIndexOf(".");
        int decimalDigits;
        if (dotIndex > -1) decimalDigits = valueStr.Length - 1 - dotIndex;
        else decimalDigits = 0;

        return (decimal) Math.Pow(10, decimalDigits * -1);
    }

    /// <summary>
    ///     设置整体文本 并且焦点选在下个InputBox
    /// </summary>
    /// <param name="text"></param>
    public void SetTextNextInput(string text)
    {
        Text = text ?? "";

        // Focusing PART_Text fires its GotFocus handler, which moves focus back to this box before
        // the caret is put at the end.
        if (PART_Text != null) PART_Text.Focus();

        CaretIndex = Text.Length;
    }

    private void PART_Text_LostFocus(object sender, RoutedEventArgs e)
    {
        OnLostFocus(e);
    }

    private void PART_Text_GotFocus(object sender, RoutedEventArgs e)
    {
        this.Focus();
    }
}
