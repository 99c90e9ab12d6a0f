/*
 * A numeric keypad whose confirm text, Enter command, command parameter and decimal-point
 * visibility are dependency properties, so a view can bind them. Clicks split three ways on the
 * button's Tag. "." is inserted into the focused TextBox here. "-3", the same code as
 * KeyBoard_Event.KeyEnter, runs EnterCommand or falls back to a synthesized Enter key. Every other
 * tag goes to CustomKeyboardHelper.HandleInput.
 */
using System.Windows;
using Cashier.UIPro.Controls;
using System.Windows.Controls;
using System.Windows.Input;

namespace Cashier.UI.Controls
{
    /// <summary>
    /// NumberKeyBoard.xaml 的交互逻辑
    /// </summary>
    public partial class NumberKeyBoard : UserControl
    {
        /// <summary>
        /// 确认按钮内容
        /// </summary>
        public string ConfirmButtonContent
        {
            get { return (string)GetValue(ConfirmButtonContentProperty); }
            set { SetValue(ConfirmButtonContentProperty, value); }
        }
        /// <summary>
        /// The default label comes from the shared localized string resources rather than from a
        /// literal.
        /// </summary>
        public static readonly DependencyProperty ConfirmButtonContentProperty =
            DependencyProperty.Register("ConfirmButtonContent", typeof(string), typeof(NumberKeyBoard), new PropertyMetadata(Shared.Language.Strings.Strings.Common_Confirm));
        /// <summary>
        /// 是否禁用
        /// </summary>
        public bool IsDisable { get; set; }

        /// <summary>
        /// 按下Enter
        /// </summary>
        public ICommand EnterCommand
        {
            get { return (ICommand)GetValue(EnterCommandProperty); }
            set { SetValue(EnterCommandProperty, value); }
        }
        public static readonly DependencyProperty EnterCommandProperty =
            DependencyProperty.Register("EnterCommand", typeof(ICommand), typeof(NumberKeyBoard), new PropertyMetadata(null));

        /// <summary>
        /// 按下Enter参数
        /// </summary>
        public object EnterCommandParameter
        {
            get { return GetValue(EnterCommandParameterProperty); }
            set { SetValue(EnterCommandParameterProperty, value); }
        }
        public static readonly DependencyProperty EnterCommandParameterProperty =
            DependencyProperty.Register("EnterCommandParameter", typeof(object), typeof(NumberKeyBoard), new PropertyMetadata(null));
        /// <summary>
        /// 是否显示小数点
        /// </summary>
        public bool ShowDecimalPoint
        {
            get => (bool)GetValue(ShowDecimalPointProperty);
            set => SetValue(ShowDecimalPointProperty, value);
        }
        public static readonly DependencyProperty ShowDecimalPointProperty =
            DependencyProperty.Register("ShowDecimalPoint", typeof(bool), typeof(NumberKeyBoard), new PropertyMetadata(true));

        /// <summary>
        /// 构造方法
        /// </summary>
        public NumberKeyBoard()
        {
            InitializeComponent();
        }

        /// <summary>
        /// 按钮点击事件
        /// </summary>
        /// <param name="sender">触发对象</param>
        /// <param name="e">事件参数</param>
        private void Button_Click(object sender, RoutedEventArgs e)
        {
            // A sender without a Tag throws here.
            var tag = (sender as Button).Tag.ToString();
            if (tag == ".")
            {
                if (Keyboard.FocusedElement is TextBox textBox && textBox.IsEnabled)
                {
                    // At most one decimal point is allowed. It goes at the caret, and the caret
                    // then moves past it, e.g. "12" with the caret at 1 becomes "1.2" with the
                    // caret at 2. A disabled or unfocused TextBox, or a PasswordBox, gets nothing.
                    if (!textBox.Text.Contains("."))
                    {
                        int caretIndex = textBox.CaretIndex;
                        textBox.Text = textBox.Text.Insert(caretIndex, ".");
                        textBox.CaretIndex = caretIndex + 1;
                    }
                }
                return;
            }
            if (tag == "-3")
            {
                // Without a bound EnterCommand, an Enter press and release goes to the focused
                // window instead. With a command, EnterCommandParameter is passed and no key is
                // sent.
                if (this.EnterCommand == null)
                {
                    KeyBoard_Event.keybd_event(13, 0, 0, 0);
                    KeyBoard_Event.keybd_event(13, 0, KeyBoard_Event.KEYEVENTF_KEYUP, 0);
                    return;
                }
                this.EnterCommand.Execute(this.EnterCommandParameter);
            }
            else
            {
                CustomKeyboardHelper.HandleInput(tag);
            }
        }
    }
}
