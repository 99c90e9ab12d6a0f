/*
 * Code-behind for a numeric keypad control, where every key's Click goes to one handler that reads
 * the button's Tag. A decimal point is written straight into the focused TextBox. The "-3" tag
 * runs EnterCommand with EnterCommandParameter, or simulates Enter when no command is bound. Every
 * other tag is passed to CustomKeyboardHelper.HandleInput. Dependency properties let the host set
 * the confirm label, the Enter command and whether the point key shows.
 */
using Shared.Language.Helper;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using static Cashier.UIPro.UserContorls.KeyBoard_Event;

namespace Cashier.UIPro.Controls;

/// <summary>
/// NumberKeyBoard.xaml 的交互逻辑
/// </summary>
public partial class NumberKeyBoard : UserControl
{
    /// <summary>
    /// The default label is looked up once, when the type's static fields are initialized, so a
    /// later language switch does not change it; set ConfirmButtonContent to show other text.
    /// </summary>
    public static readonly DependencyProperty ConfirmButtonContentProperty =
        DependencyProperty.Register("ConfirmButtonContent", typeof(string), typeof(NumberKeyBoard),
        new PropertyMetadata(LocalizationHelper.GetString("Common_Confirm")));

    public string ConfirmButtonContent
    {
        get { return (string)GetValue(ConfirmButtonContentProperty); }
        set { SetValue(ConfirmButtonContentProperty, value); }
    }

    public bool IsDisable { get; set; }

    public static readonly DependencyProperty EnterCommandProperty =
        DependencyProperty.Register("EnterCommand", typeof(ICommand), typeof(NumberKeyBoard), new PropertyMetadata(null));

    public ICommand EnterCommand
    {
        get { return (ICommand)GetValue(EnterCommandProperty); }
        set { SetValue(EnterCommandProperty, value); }
    }

    public static readonly DependencyProperty EnterCommandParameterProperty =
        DependencyProperty.Register("EnterCommandParameter", typeof(object), typeof(NumberKeyBoard), new PropertyMetadata(null));

    public object EnterCommandParameter
    {
        get { return GetValue(EnterCommandParameterProperty); }
        set { SetValue(EnterCommandParameterProperty, value); }
    }

    public static readonly DependencyProperty ShowDecimalPointProperty =
        DependencyProperty.Register("ShowDecimalPoint", typeof(bool), typeof(NumberKeyBoard), new PropertyMetadata(true));

    public bool ShowDecimalPoint
    {
        get { return (bool)GetValue(ShowDecimalPointProperty); }
        set { SetValue(ShowDecimalPointProperty, value); }
    }

    public NumberKeyBoard()
    {
        InitializeComponent();
    }

    private void Button_Click(object sender, RoutedEventArgs e)
    {
        // Every button wired to this handler needs a non-null Tag.
        string tag = ((sender as Button).Tag).ToString();
        if (tag == ".")
        {
            if (Keyboard.FocusedElement is TextBox textBox && textBox.IsEnabled)
            {
                // At most one point is allowed. For text "12" with the caret at 1, the text
                // becomes "1.2" and the caret goes to 2; assigning Text resets the caret, so it is
                // put back by hand.
                if (!textBox.Text.Contains("."))
                {
                    int index = textBox.CaretIndex;
                    textBox.Text = textBox.Text.Insert(index, ".");
                    textBox.CaretIndex = index + 1;
                }
            }
        }
        else if (tag == "-3")
        {
            if (EnterCommand == null)
            {
                //触发回车键，目前用作关闭数字键盘
                keybd_event(13, 0, 0, 0);
                // Flag 2 releases the key pressed by the call above, so together the two calls
                // make one full Enter keystroke.
                keybd_event(13, 0, 2, 0);
            }
            else
            {
                EnterCommand.Execute(EnterCommandParameter);
            }
        }
        else
            CustomKeyboardHelper.HandleInput(tag);
    }
}
