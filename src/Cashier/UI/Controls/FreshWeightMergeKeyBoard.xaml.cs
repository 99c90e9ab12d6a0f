/*
 * On-screen keypad where each button's Tag string names its key. Button_Click forwards that key to
 * CustomKeyboardHelper.HandleInput, except the key tagged "-3", which performs a confirm action
 * instead. When an EnterCommand is bound, confirm runs it with EnterCommandParameter. Otherwise it
 * injects an Enter key press, so the keypad works both with a bound command and with whatever
 * element holds focus. The caption, decimal-point, remaining-amount and change properties are only
 * stored here; nothing in this class reads them.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Cashier.UI.Controls
{
    /// <summary>
    /// 合单键盘
    /// </summary>
    public partial class FreshWeightMergeKeyBoard : UserControl
    {
        public static readonly DependencyProperty ConfirmButtonContentProperty =
            DependencyProperty.Register("ConfirmButtonContent", typeof(string), typeof(FreshWeightMergeKeyBoard), new PropertyMetadata("确定"));

        public static readonly DependencyProperty EnterCommandProperty =
            DependencyProperty.Register("EnterCommand", typeof(ICommand), typeof(FreshWeightMergeKeyBoard), new PropertyMetadata(null));

        public static readonly DependencyProperty EnterCommandParameterProperty =
         DependencyProperty.Register("EnterCommandParameter", typeof(object), typeof(FreshWeightMergeKeyBoard), new PropertyMetadata(null));

        /// <summary>
        /// 是否显示小数点
        /// </summary>
        public static readonly DependencyProperty ShowDecimalPointProperty =
            DependencyProperty.Register("ShowDecimalPoint", typeof(bool), typeof(FreshWeightMergeKeyBoard), new PropertyMetadata(true));

        /// <summary>
        /// 待付金额/剩余金额
        /// </summary>
        public static readonly DependencyProperty RemainingAmountProperty =
            DependencyProperty.Register("RemainingAmount", typeof(decimal), typeof(FreshWeightMergeKeyBoard), new PropertyMetadata(0m));

        /// <summary>
        /// 是否显示找零
        /// </summary>
        public static readonly DependencyProperty IsShowDifferenceProperty =
            DependencyProperty.Register("IsShowDifference", typeof(bool), typeof(FreshWeightMergeKeyBoard), new PropertyMetadata(false));

        /// <summary>
        /// A plain CLR property, not a dependency property, so it cannot be a binding target and
        /// raises no change notification. Nothing in this class reads it.
        /// </summary>
        public bool IsDisable { get; set; }

        public string ConfirmButtonContent
        {
            get { return (string)GetValue(ConfirmButtonContentProperty); }
            set { SetValue(ConfirmButtonContentProperty, value); }
        }

        /// <summary>
        /// 回车事件
        /// </summary>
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

        /// <summary>
        /// 是否显示小数点
        /// </summary>
        public bool ShowDecimalPoint
        {
            get { return (bool)GetValue(ShowDecimalPointProperty); }
            set { SetValue(ShowDecimalPointProperty, value); }
        }

        /// <summary>
        /// 待付金额/剩余金额
        /// </summary>
        public decimal RemainingAmount
        {
            get { return (decimal)GetValue(RemainingAmountProperty); }
            set { SetValue(RemainingAmountProperty, value); }
        }

        /// <summary>
        /// 是否显示找零
        /// </summary>
        public bool IsShowDifference
        {
            get { return (bool)GetValue(IsShowDifferenceProperty); }
            set { SetValue(IsShowDifferenceProperty, value); }
        }

        public FreshWeightMergeKeyBoard()
        {
            InitializeComponent();
        }
        private void Button_Click(object sender, RoutedEventArgs e)
        {
            // The Tag string identifies the pressed key; for example, a button tagged "7" is
            // passed on unchanged to HandleInput.
            var currentInput = (sender as Button).Tag.ToString();
            if (currentInput == "-3")
            {
                // With no bound command, a synthetic key-down and then a key-up for virtual key 13
                // (Enter) are sent through keybd_event. The Enter press then reaches whichever
                // element currently has keyboard focus.
                if (EnterCommand == null)
                {
                    KeyBoard_Event.keybd_event(13, 0, 0, 0);
                    KeyBoard_Event.keybd_event(13, 0, KeyBoard_Event.KEYEVENTF_KEYUP, 0);
                }
                else
                {
                    EnterCommand.Execute(EnterCommandParameter);
                }
                // Returning here keeps the confirm key from also being passed to HandleInput.
                return;
            }
            UIPro.Controls.CustomKeyboardHelper.HandleInput(currentInput);
        }
    }
}
