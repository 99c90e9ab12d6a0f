/*
 * Numeric keypad whose buttons carry their key in Tag. Button_Click forwards each key to
 * CustomKeyboardHelper.HandleInput, except the "-3" key. That key runs EnterCommand with a null
 * parameter, or injects an Enter key press when no command is bound. BorderPadding is a bindable
 * thickness that defaults to 10 on every side.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Cashier.UI.Controls
{
    /// <summary>
    /// KeyBoard.xaml 的交互逻辑
    /// </summary>
    public partial class KeyBoard : UserControl
    {
        public static readonly DependencyProperty EnterCommandProperty =
            DependencyProperty.Register("EnterCommand", typeof(ICommand), typeof(KeyBoard), new PropertyMetadata(null));


        public static readonly DependencyProperty BorderPaddingProperty =
            DependencyProperty.Register("BorderPadding", typeof(Thickness), typeof(KeyBoard), new PropertyMetadata(new Thickness(10)));

        /// <summary>
        /// IsDisable and ConfirmButtonContent are plain CLR properties. They can be set in markup
        /// but cannot be bound and raise no change notification.
        /// </summary>
        public bool IsDisable { get; set; }

        public string ConfirmButtonContent { get; set; } = "确定";
        public ICommand EnterCommand
        {
            get { return (ICommand)GetValue(EnterCommandProperty); }
            set { SetValue(EnterCommandProperty, value); }
        }

        public Thickness BorderPadding
        {
            get { return (Thickness)GetValue(BorderPaddingProperty); }
            set { SetValue(BorderPaddingProperty, value); }
        }

        public KeyBoard()
        {
            InitializeComponent();
        }
        private void Button_Click(object sender, RoutedEventArgs e)
        {
            var currentInput = (sender as Button).Tag.ToString();
            if (currentInput == "-3")
            {
                if (EnterCommand == null)
                {
                    KeyBoard_Event.keybd_event(13, 0, 0, 0);
                    KeyBoard_Event.keybd_event(13, 0, KeyBoard_Event.KEYEVENTF_KEYUP, 0);
                }
                else
                {
                    // The command always receives null here, because this keypad has no parameter
                    // property to pass.
                    EnterCommand.Execute(null);
                }
                return;
            }
            UIPro.Controls.CustomKeyboardHelper.HandleInput(currentInput);
        }
    }
}
