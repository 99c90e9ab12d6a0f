/*
 * Code-behind for an account-and-password login form. After Loaded it adjusts template parts of
 * the account combo box and the password control, offsetting the dropdown and turning the input
 * method off. Focus handlers queue border and clear-button updates through the dispatcher. ShowEye
 * and pswBox_PreviewKeyDown together manage the password control while it holds the literal text
 * "********": editing keys wipe that text and bring back the eye button.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Media;
using Cashier.Common.Util;
using Cashier.UI;

namespace Cashier.Main.Views
{
    /// <summary>
    /// LoginUserPasswordView.xaml 的交互逻辑
    /// </summary>
    public partial class LoginUserPasswordView : UserControl
    {
        public LoginUserPasswordView()
        {
            InitializeComponent();
            bdAct.BorderBrush = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#D0D9E8"));

            bdPwd.BorderBrush = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#D0D9E8"));
            this.Loaded += LoginUserPasswordView_Loaded;
        }
        private void LoginUserPasswordView_Loaded(object sender, RoutedEventArgs e)
        {
            // Template parts are reachable only after Loaded. Each lookup may return null, and a
            // missing part is simply skipped.
            var popup = UiComponentHelper.FindVisualChildItem<Popup>(cmbAct, "PART_Popup");
            if (popup!=null)
            {
                popup.VerticalOffset =4;
            }
            var ctb = UiComponentHelper.FindVisualChildItem<TextBox>(cmbAct, "PART_EditableTextBox");
            if (ctb!=null)
            {
                // Setting the preferred IME state to Off on the editable text box, the masked
                // PART_PasswordBox and the plain PART_TextBox sends account and password
                // keystrokes straight in as characters rather than through input method
                // composition.
                InputMethod.SetPreferredImeState(ctb, InputMethodState.Off);
            }
           var maskedPart = UiComponentHelper.FindVisualChildItem<PasswordBox>(pswBox, "PART_PasswordBox");
           var plainTextPart = UiComponentHelper.FindVisualChildItem<TextBox>(pswBox, "PART_TextBox");
            if (maskedPart != null)
                InputMethod.SetPreferredImeState(maskedPart, InputMethodState.Off);
            if (plainTextPart != null)
                InputMethod.SetPreferredImeState(plainTextPart, InputMethodState.Off);
        }
        private void MyPasswordBox_PreviewCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            if (e.Command == ApplicationCommands.Cut || e.Command == ApplicationCommands.Copy || e.Command == ApplicationCommands.Paste)
            {
                e.CanExecute = false;
                e.Handled = true;
            }
        }

        private void pswBox_GotFocus(object sender, RoutedEventArgs e)
        {
            // BeginInvoke queues the styling to run after the current focus event finishes rather
            // than during it. The LostFocus handlers use the same queue, so the updates apply in
            // the order the events arrived.
            this.Dispatcher.BeginInvoke(new Action(() => {
                bdPwd.BorderBrush = ResourceUtil.GetMainBrush();
                btnPwd.Visibility = Visibility.Visible;
                // The right margin is 60 when the eye button is shown and 20 when it is not, which
                // matches the 60 that ShowEye sets.
                if (pswBox.ShowEyeButton)
                    btnPwd.Margin = new Thickness(0, 0, 60, 0);
                else
                    btnPwd.Margin = new Thickness(0, 0, 20, 0);
            }));

        }

        private void cmb_GotFocus(object sender, RoutedEventArgs e)
        {
            this.Dispatcher.BeginInvoke(new Action(() => {
                bdAct.BorderBrush = ResourceUtil.GetMainBrush();
                btnAct.Visibility = Visibility.Visible;
            }));
        }
        private void cmb_LostFocus(object sender, RoutedEventArgs e)
        {
            this.Dispatcher.BeginInvoke(new Action(() => {
                bdAct.BorderBrush = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#D0D9E8"));
                btnAct.Visibility = Visibility.Hidden;
            }));
        }

        private void pswBox_LostFocus(object sender, RoutedEventArgs e)
        {
            this.Dispatcher.BeginInvoke(new Action(() => {
                bdPwd.BorderBrush = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#D0D9E8"));
                btnPwd.Visibility = Visibility.Hidden;
            }));

        }

        private void btnPwd_Click(object sender, RoutedEventArgs e)
        {
            pswBox.Clear();
            ShowEye();
        }

        private void ShowEye()
        {
            btnPwd.Margin = new Thickness(0, 0, 60, 0);
            pswBox.ShowEyeButton = true;
        }

        private void btnAct_Click(object sender, RoutedEventArgs e)
        {
            // Both the text and the selection are reset, so neither typed text nor a chosen item
            // remains in the combo box.
            cmbAct.Text  = string.Empty;
            cmbAct.SelectedItem = null;
        }

        private void pswBox_PreviewKeyDown(object sender, KeyEventArgs e)
        {

            // The handler intervenes only while the box holds exactly eight asterisks; with any
            // other content, keys type normally.
            if (pswBox.Password == "********")
            {
                 // Space is swallowed without clearing, so the eight asterisks stay.
                 if (e.Key ==Key.Space)
                    e.Handled = true;
                if (e.Key == Key.Back || e.Key == Key.Delete)//如果输入的是退格键或删除键
                {
                    // Backspace or Delete wipes all eight characters at once instead of one and
                    // restores the eye button. The key is marked handled so nothing further is
                    // deleted.
                    pswBox.Clear();
                    ShowEye();
                    e.Handled = true;
                }
                if ((e.Key >= Key.D0 && e.Key <= Key.D9) || //数字键
                          (e.Key >= Key.NumPad0 && e.Key <= Key.NumPad9) || //小键盘数字键
                          (e.Key >= Key.A && e.Key <= Key.Z) ||//大写键盘
                          (e.Key >= Key.Multiply && e.Key <= Key.Divide) || //小键盘运算符
                          e.Key == Key.OemSemicolon || //分号
                          e.Key == Key.OemPlus || //+号
                          e.Key == Key.OemComma || // ,
                          e.Key == Key.OemMinus || //-
                          e.Key == Key.OemPeriod || // .
                          e.Key == Key.Oem1||
                          e.Key == Key.Oem2||
                          e.Key == Key.Oem3||
                          e.Key == Key.Oem4||
                          e.Key == Key.Oem5||
                          e.Key == Key.Oem6||
                          e.Key == Key.Oem7
                    )//如果输入的是其他键
                {
                    // These keys clear the box and show the eye button but are not marked handled,
                    // so the key still reaches the now empty box. For example, pressing the A key
                    // on "********" leaves just that one typed character as the password.
                    pswBox.Clear();
                    ShowEye();
                }

            }
        }
    }
}
