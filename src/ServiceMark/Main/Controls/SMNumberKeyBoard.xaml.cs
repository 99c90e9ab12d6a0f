/*
 * Code-behind for an on-screen number pad. Each button's Tag selects the action. A digit or "." is
 * sent as a simulated key through KeyBoard_Event. A clear tag empties the focused TextBox. The
 * enter tag runs EnterCommand or, when none is bound, sends key 0x0d.
 */
using ServiceMark.Main.Controls.Keybard;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Shared.Language.Strings;

namespace ServiceMark.Main.Controls
{
    public partial class SMNumberKeyBoard : UserControl
    {
        /// <summary>
        /// Defaults to the localized Strings.Common_Confirm text.
        /// </summary>
        public static readonly DependencyProperty ConfirmButtonContentProperty = DependencyProperty.Register(
             "ConfirmButtonContent", typeof(string), typeof(SMNumberKeyBoard), new PropertyMetadata(Strings.Common_Confirm));

        public string ConfirmButtonContent
        {
            get { return (string)GetValue(ConfirmButtonContentProperty); }
            set { SetValue(ConfirmButtonContentProperty, value); }
        }
        public bool IsDisable { get; set; }

        /// <summary>
        /// When bound, it replaces the simulated 0x0d key for the enter tag and is executed with
        /// EnterCommandParameter.
        /// </summary>
        public static readonly DependencyProperty EnterCommandProperty = DependencyProperty.Register(
    "EnterCommand", typeof(ICommand), typeof(SMNumberKeyBoard), new PropertyMetadata(null));

        public ICommand EnterCommand
        {
            get { return (ICommand)GetValue(EnterCommandProperty); }
            set { SetValue(EnterCommandProperty, value); }
        }

        public static readonly DependencyProperty EnterCommandParameterProperty = DependencyProperty.Register(
    "EnterCommandParameter", typeof(object), typeof(SMNumberKeyBoard), new PropertyMetadata(null));

        public object EnterCommandParameter
        {
            get { return GetValue(EnterCommandParameterProperty); }
            set { SetValue(EnterCommandParameterProperty, value); }
        }

        public static readonly DependencyProperty ShowDecimalPointProperty = DependencyProperty.Register(
    "ShowDecimalPoint", typeof(bool), typeof(SMNumberKeyBoard), new PropertyMetadata(true));

        public bool ShowDecimalPoint
        {
            get { return (bool)GetValue(ShowDecimalPointProperty); }
            set { SetValue(ShowDecimalPointProperty, value); }
        }

        public SMNumberKeyBoard()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// Every simulated key is sent as two keybd_event calls, first with flag 0 and then with
        /// flag 2. Cases that return early send nothing through the shared calls at the end.
        /// </summary>
        private void Button_Click(object sender, RoutedEventArgs e)
        {
            var currentInput = (sender as Button).Tag.ToString();

            // Starts at the value for digit 0, which the "00" case depends on.
            byte bKey = 0x60;
            switch (currentInput)
            {
                case "-1":
                    bKey = 0x08;
                    break;
                case "-2":
                // Only a focused TextBox is cleared; with any other focused element, or none, the
                // press has no effect.
                case "全删":
                    var input = Keyboard.FocusedElement;
                    if (input is TextBox)
                    {
                        (input as TextBox).Text = "";
                    }
                    return;
                case "-3":
                    if (EnterCommand == null)
                    {
                        KeyBoard_Event.keybd_event(0x0d, 0, 0, 0);
                        KeyBoard_Event.keybd_event(0x0d, 0, 2, 0);
                        return;
                    }
                    EnterCommand.Execute(EnterCommandParameter);
                    return;
                case ".":
                    bKey = 0x6E;
                    break;
                // Sends bKey (still 0x60) once here, then breaks to the shared calls that send it
                // again, so "00" gives two zero keys.
                case "00":
                    KeyBoard_Event.keybd_event(bKey, 0, 0, 0);
                    KeyBoard_Event.keybd_event(bKey, 0, 2, 0);
                    break;
                default:
                    // A tag that does not parse as a number returns without sending anything. A
                    // digit tag maps to 0x60 plus the digit, so "7" gives 0x67.
                    Int16 iKey;
                    if (!Int16.TryParse(currentInput, out iKey))
                        return;
                    bKey = (byte)(0x60 + iKey);
                    break;
            }

            KeyBoard_Event.keybd_event(bKey, 0, 0, 0);
            KeyBoard_Event.keybd_event(bKey, 0, 2, 0);
        }

        private static bool IsKeyClear(string currentInput)
        {
            return currentInput == "全删" || currentInput == "-2";
        }
    }
}
