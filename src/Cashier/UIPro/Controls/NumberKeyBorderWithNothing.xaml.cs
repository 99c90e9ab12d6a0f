/*
 * Number keypad code-behind with no Enter handling. A decimal point reaches the focused TextBox as
 * a TextInput event, and every other tag goes to CustomKeyboardHelper.HandleInput.
 */
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows;

namespace Cashier.UIPro.Controls;

/// <summary>
/// NumberKeyBorderWithNothing.xaml 的交互逻辑
/// </summary>
public partial class NumberKeyBorderWithNothing : UserControl
{
    public NumberKeyBorderWithNothing()
    {
        InitializeComponent();
    }

    private void Button_Click(object sender, RoutedEventArgs e)
    {
        string tag = ((sender as Button).Tag).ToString();
        if (tag == ".")
        {
            if (Keyboard.FocusedElement is TextBox textBox && textBox.IsEnabled)
            {
                if (!textBox.Text.Contains("."))
                {
                    int index = textBox.CaretIndex;
                    string oldText = textBox.Text.ToString().Insert(index, ".");
                    // Raising TextInput lets the box's own input handlers accept or reject the
                    // point. The caret moves only if the text became the expected result; for
                    // example, "5" with the caret at 1 must turn into "5.".
                    textBox.RaiseEvent(new TextCompositionEventArgs(Keyboard.PrimaryDevice, new TextComposition(InputManager.Current, textBox, tag))
                    {
                        RoutedEvent = UIElement.TextInputEvent
                    });
                    if (textBox.Text == oldText)
                        textBox.CaretIndex = index + 1;
                }
            }
        }
        else 
            CustomKeyboardHelper.HandleInput(tag);
    }
}
