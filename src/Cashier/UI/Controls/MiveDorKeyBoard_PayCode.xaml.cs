/*
 * On-screen keypad whose buttons each carry their key in Tag. The button tagged "-3" runs
 * EnterCommand when one is bound; otherwise it simulates a press and release of virtual key 13.
 * Every other Tag is passed to CustomKeyboardHelper.HandleInput.
 */
namespace Cashier.UI.Controls
{
    using System.Windows;
    using Cashier.UIPro.Controls;
    using System.Windows.Controls;
    using System.Windows.Input;
    using Shared.Language.Strings;

    public partial class MiveDorKeyBoard_PayCode : UserControl
    {
        /// <summary>
        /// The default is read from Strings.Common_Confirm once, when the type is initialized, so a
        /// later change to that value does not reach controls that never set the property.
        /// </summary>
        public static readonly DependencyProperty ConfirmButtonContentProperty =
                    DependencyProperty.Register("ConfirmButtonContent", typeof(string), typeof(MiveDorKeyBoard_PayCode), new PropertyMetadata(Strings.Common_Confirm));

        public static readonly DependencyProperty EnterCommandProperty =
                   DependencyProperty.Register("EnterCommand", typeof(ICommand), typeof(MiveDorKeyBoard_PayCode), new PropertyMetadata(null));

        public static readonly DependencyProperty EnterCommandParameterProperty =
            DependencyProperty.Register("EnterCommandParameter", typeof(object), typeof(MiveDorKeyBoard_PayCode), new PropertyMetadata(null));

        public string ConfirmButtonContent
        {
            get { return (string)GetValue(ConfirmButtonContentProperty); }
            set { SetValue(ConfirmButtonContentProperty, value); }
        }
        /// <summary>
        /// Plain CLR property rather than a dependency property, so it cannot be the target of a
        /// binding and raises no change notification.
        /// </summary>
        public bool IsDisable { get; set; }
        public ICommand EnterCommand
        {
            get { return (ICommand)GetValue(EnterCommandProperty); }
            set { SetValue(EnterCommandProperty, value); }
        }
        public object EnterCommandParameter
        {
            get { return GetValue(EnterCommandParameterProperty); }
            set { SetValue(EnterCommandParameterProperty, value); }
        }
        public MiveDorKeyBoard_PayCode()
        {
            InitializeComponent();
        }
        private void Button_Click(object sender, RoutedEventArgs e)
        {
            // The sender must be a Button with a non-null Tag; otherwise this line throws
            // NullReferenceException.
            var key_Value = (sender as Button).Tag.ToString();
            if (key_Value == "-3")
            {
                // With no command bound, the fallback sends a key-down and then a KEYEVENTF_KEYUP
                // for virtual key 13, which goes to whatever has keyboard focus rather than
                // through a command.
                if (EnterCommand == null)
                {
                    KeyBoard_Event.keybd_event(13, 0, 0, 0);
                    KeyBoard_Event.keybd_event(13, 0, KeyBoard_Event.KEYEVENTF_KEYUP, 0);
                }
                else
                {
                    EnterCommand.Execute(EnterCommandParameter);
                }
            }
            else
            {
                CustomKeyboardHelper.HandleInput(key_Value);
            }
        }
    }
}
