/*
 * A plain TextBox exposing an OverMaxAction callback slot for ITextBoxCallback.
 */
using System.Windows.Controls;

namespace Cashier.UI.Controls;

/// <summary>
///     扫呗输入框
/// </summary>
public class MiveDorTextBox : TextBox, ITextBoxCallback
{
    public Action OverMaxAction { get; set; }
}
