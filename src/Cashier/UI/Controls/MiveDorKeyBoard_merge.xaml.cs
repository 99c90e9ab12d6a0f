/*
 * Keypad with the same routing as MiveDorKeyBoard_PayCode: the button tagged "-3" runs
 * EnterCommand with EnterCommandParameter or, with no command bound, simulates a press and release
 * of virtual key 13, and all other tags go to CustomKeyboardHelper.HandleInput. It also exposes
 * CancelCommand, IsValidate, RemainingAmount, InputAmount and MergePayButtonStatus as dependency
 * properties. Their defaults are null, false, zero, false and MergePayButtonStatus.Empty.
 */
namespace Cashier.UI.Controls
{
    using System.Windows;
    using Cashier.UIPro.Controls;
    using System.Windows.Controls;
    using System.Windows.Input;

    public partial class MiveDorKeyBoard_merge : UserControl
    {

        public static readonly DependencyProperty EnterCommandProperty =
                    DependencyProperty.Register("EnterCommand", typeof(ICommand), typeof(MiveDorKeyBoard_merge), new PropertyMetadata(null));

        public static readonly DependencyProperty CancelCommandProperty =
            DependencyProperty.Register("CancelCommand", typeof(ICommand), typeof(MiveDorKeyBoard_merge), new PropertyMetadata(null));

        public static readonly DependencyProperty EnterCommandParameterProperty =
            DependencyProperty.Register("EnterCommandParameter", typeof(object), typeof(MiveDorKeyBoard_merge), new PropertyMetadata(null));
          
        /// <summary>
        /// IsDisable and ConfirmButtonContent are plain CLR properties, so unlike the dependency
        /// properties here they cannot be binding targets; ConfirmButtonContent starts from a fixed
        /// literal rather than from Strings.
        /// </summary>
        public bool IsDisable { get; set; }
        public string ConfirmButtonContent { get; set; } = "确定";
        public ICommand EnterCommand
        {
            get { return (ICommand)GetValue(EnterCommandProperty); }
            set { SetValue(EnterCommandProperty, value); }
        }
        public ICommand CancelCommand
        {
            get { return (ICommand)GetValue(CancelCommandProperty); }
            set { SetValue(CancelCommandProperty, value); }
        }
        public object EnterCommandParameter
        {
            get { return GetValue(EnterCommandParameterProperty); }
            set { SetValue(EnterCommandParameterProperty, value); }
        }
        public MiveDorKeyBoard_merge()
        {
            InitializeComponent();
        }

        private void Button_Click(object sender, RoutedEventArgs e)
        {
            // Tag is read with ToString, so a button without a Tag, or a sender that is not a
            // Button, throws NullReferenceException.
            var key_Value = (sender as Button).Tag.ToString();
            if (key_Value == "-3")
            {
                // With no command bound, a synthetic key-down and a KEYEVENTF_KEYUP for virtual
                // key 13 are sent to whatever holds keyboard focus.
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


        #region 依赖属性
        public static readonly DependencyProperty IsValidateProperty =
                   DependencyProperty.Register("IsValidate", typeof(bool), typeof(MiveDorKeyBoard_merge), new PropertyMetadata(false));
        public bool IsValidate
        {
            get { return (bool)GetValue(IsValidateProperty); }
            set { SetValue(IsValidateProperty, value); }
        }

        /// <summary>
        /// The default must be a boxed decimal, hence decimal.Zero: a plain 0 literal is an int,
        /// and Register throws when the default value does not match the property type.
        /// </summary>
        public static readonly DependencyProperty RemainingAmountProperty =
                   DependencyProperty.Register("RemainingAmount", typeof(decimal), typeof(MiveDorKeyBoard_merge), new PropertyMetadata(decimal.Zero));
        public decimal RemainingAmount
        {
            get { return (decimal)GetValue(RemainingAmountProperty); }
            set { SetValue(RemainingAmountProperty, value); }
        }

        public static readonly DependencyProperty InputAmountProperty =
                   DependencyProperty.Register("InputAmount", typeof(bool), typeof(MiveDorKeyBoard_merge), new PropertyMetadata(false));
        public bool InputAmount
        {
            get { return (bool)GetValue(InputAmountProperty); }
            set { SetValue(InputAmountProperty, value); }
        }

        public static readonly DependencyProperty MergePayButtonStatusProperty =
                   DependencyProperty.Register("MergePayButtonStatus", typeof(MergePayButtonStatus), typeof(MiveDorKeyBoard_merge), new PropertyMetadata(MergePayButtonStatus.Empty));
        public MergePayButtonStatus MergePayButtonStatus
        {
            get { return (MergePayButtonStatus)GetValue(MergePayButtonStatusProperty); }
            set { SetValue(MergePayButtonStatusProperty, value); }
        }
        #endregion
    }
}
