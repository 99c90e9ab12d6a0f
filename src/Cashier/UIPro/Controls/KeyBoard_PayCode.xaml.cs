/*
 * A keypad user control for payment-code entry whose buttons carry their key code in Tag.
 * Button_Click treats "-3" as confirm: it runs EnterCommand with EnterCommandParameter, or, when
 * no command is bound, sends a real Enter keystroke. Every other code goes to
 * CustomKeyboardHelper.HandleInput, which edits the element that currently has keyboard focus, so
 * the keypad works on whatever box was focused last.
 */
using Cashier.UIPro.UserContorls;
using Shared.Language.Strings;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Cashier.UIPro.Controls
{
    /// <summary>
    /// KeyBoard_PayCode.xaml 的交互逻辑
    /// </summary>
    public partial class KeyBoard_PayCode : UserControl
    {
        /// <summary>
        /// 确认按钮上显示的文本
        /// </summary>
        public string ConfirmButtonContent
        {
            get { return (string)GetValue(ConfirmButtonContentProperty); }
            set { SetValue(ConfirmButtonContentProperty, value); }
        }
        /// <summary>
        /// The default label comes from the localized Strings.Common_Confirm resource.
        /// </summary>
        public static readonly DependencyProperty ConfirmButtonContentProperty =
            DependencyProperty.Register(nameof(ConfirmButtonContent), typeof(string),
                typeof(KeyBoard_PayCode), new PropertyMetadata(Strings.Common_Confirm));

        /// <summary>
        /// A plain CLR auto-property, so it cannot be a binding target in XAML and raises no change
        /// notification.
        /// </summary>
        public bool IsDisable
        {
            get; set;
        }

        /// <summary>
        /// 确认按钮命令
        /// </summary>
        public ICommand EnterCommand
        {
            get { return (ICommand)GetValue(EnterCommandProperty); }
            set { SetValue(EnterCommandProperty, value); }
        }
        public static readonly DependencyProperty EnterCommandProperty =
            DependencyProperty.Register(
                nameof(EnterCommand),
                typeof(ICommand),
                typeof(KeyBoard_PayCode),
                new PropertyMetadata(null));

        /// <summary>
        /// 确认按钮命令参数
        /// </summary>
        public object EnterCommandParameter
        {
            get { return GetValue(EnterCommandParameterProperty); }
            set { SetValue(EnterCommandParameterProperty, value); }
        }
        public static readonly DependencyProperty EnterCommandParameterProperty =
            DependencyProperty.Register(
                nameof(EnterCommandParameter),
                typeof(object),
                typeof(KeyBoard_PayCode),
                new PropertyMetadata(null));

        /// <summary>
        /// 构造函数
        /// </summary>
        public KeyBoard_PayCode()
        {
            // Loads the XAML layout, including the buttons wired to Button_Click.
            InitializeComponent();
        }

        /// <summary>
        /// 按鈕点击事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Button_Click(object sender, RoutedEventArgs e)
        {
            // Each button must be a Button with a non-null Tag, or this line throws.
            string input = (sender as Button).Tag.ToString();
            if (input == "-3")
            {
                // A bound command takes the place of the simulated Enter; Execute is called
                // directly, without consulting CanExecute.
                if (EnterCommand != null)
                {
                    EnterCommand.Execute(EnterCommandParameter);
                }
                else
                {
                    KeyBoard_Event.keybd_event(13, 0, 0, 0);
                    KeyBoard_Event.keybd_event(13, 0, KeyBoard_Event.KeyUp, 0);
                }
                return;
            }
            // Digits, delete and clear codes are applied to the focused element, not to this
            // control.
            CustomKeyboardHelper.HandleInput(input);
        }
    }
}
