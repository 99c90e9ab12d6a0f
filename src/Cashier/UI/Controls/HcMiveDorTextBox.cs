/*
 * A HandyControl text box that takes the app-wide TextBoxExtendBaseStyle resource and exposes an
 * OverMaxAction callback slot.
 */
using System.Windows;
using System.Windows.Controls;

namespace Cashier.UI.Controls;

/// <summary>
///     扫呗输入框
/// </summary>
public class HcMiveDorTextBox : HandyControl.Controls.TextBox,ITextBoxCallback
{
    public Action OverMaxAction { get; set; }

    public HcMiveDorTextBox()
    {
        Style = (Style)Application.Current.FindResource("TextBoxExtendBaseStyle");
    }
}
