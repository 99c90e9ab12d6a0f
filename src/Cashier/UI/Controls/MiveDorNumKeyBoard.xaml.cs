/*
 * A touch keypad that acts on the Tag string of whichever button was clicked. The confirm key,
 * tagged "-3", runs EnterCommand with EnterCommandParameter when a command is bound. With no
 * command bound, it sends an Enter key press to the system instead. Every other tag is passed as
 * text to a keyboard helper.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Cashier.Common;
using KeyEventHandler =System.Windows.Input.KeyEventHandler;

namespace Cashier.UI.Controls
{
    /// <summary>
    /// MiveDorNumKeyBoard.xaml 的交互逻辑
    /// </summary>
    public partial class MiveDorNumKeyBoard : UserControl
    {
        /// <summary>
        /// A dependency property, so the confirm key's caption can be set or bound from XAML; a
        /// default caption is supplied when nothing is set.
        /// </summary>
        public static readonly DependencyProperty ConfirmButtonContentProperty =
         DependencyProperty.Register("ConfirmButtonContent", typeof(string), typeof(MiveDorNumKeyBoard), new PropertyMetadata("确定"));
        public string ConfirmButtonContent
        {
            get { return (string)GetValue(ConfirmButtonContentProperty); }
            set { SetValue(ConfirmButtonContentProperty, value); }
        }


        public bool IsDisable { get; set; }



        public MiveDorNumKeyBoard()
        {
            InitializeComponent();
        }

        /// <summary>
        /// When this is left null, the confirm key falls back to a simulated Enter keystroke
        /// instead of running a command.
        /// </summary>
        public static readonly DependencyProperty EnterCommandProperty =
            DependencyProperty.Register("EnterCommand", typeof(ICommand), typeof(MiveDorNumKeyBoard), new PropertyMetadata(null));

        public ICommand EnterCommand
        {
            get { return (ICommand)GetValue(EnterCommandProperty); }
            set { SetValue(EnterCommandProperty, value); }
        }

        public static readonly DependencyProperty EnterCommandParameterProperty =
         DependencyProperty.Register("EnterCommandParameter", typeof(object), typeof(MiveDorNumKeyBoard), new PropertyMetadata(null));

        public object EnterCommandParameter
        {
            get { return GetValue(EnterCommandParameterProperty); }
            set { SetValue(EnterCommandParameterProperty, value); }
        }

        /// <summary>
        /// Expects the sender to be a Button with a non-null Tag; any other sender or a missing Tag
        /// throws NullReferenceException.
        /// </summary>
        private void Button_Click(object sender, RoutedEventArgs e)
        {
            string result = (sender as Button).Tag.ToString();
            if(result=="-3")
            {
                if (this.EnterCommand == null)
                {
                    // Virtual-key 13 is Enter; the key-down is followed by a KEYEVENTF_KEYUP event
                    // so the focused window sees one complete press.
                    KeyBoard_Event.keybd_event((byte)13, 0, 0, 0);
                    KeyBoard_Event.keybd_event((byte)13, 0, KeyBoard_Event.KEYEVENTF_KEYUP, 0);
                }
                else
                {
                    this.EnterCommand.Execute(this.EnterCommandParameter);
                }
            }
            else
            {
                // Every tag other than "-3", digits included, goes to the helper unchanged as a
                // string.
                UIPro.Controls.CustomKeyboardHelper.HandleInput(result);
            }
        }
    }
}
