/*
 * Code-behind for a forgot-password form with phone, verification-code, new-password and
 * confirm-password inputs; it handles only visual and input behaviour. Each input has a GotFocus
 * handler that applies the main brush from ResourceUtil and a LostFocus handler that restores the
 * idle border colour #D0D9E8. The phone and password inputs also show their clear buttons only
 * while focused. The password boxes refuse cut, copy and paste, and the verification-code button
 * is blocked until the phone text passes ValidatorHelper.IsMobile.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using Cashier.Common.Helper;
using Cashier.Common.Util;
using Cashier.UIPro.Prompt;
using ValidatorHelper = Cashier.UIPro.Controls.ValidatorHelper;

namespace Cashier.Main.Views
{
    /// <summary>
    /// LoginForgetPasswordView.xaml 的交互逻辑
    /// </summary>
    public partial class LoginForgetPasswordView : UserControl
    {
        public LoginForgetPasswordView()
        {
            InitializeComponent();
            // The constructor gives all four borders the idle colour so they match what the
            // LostFocus handlers restore, even before any input has been focused.
            bdVerifyCode.BorderBrush = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#D0D9E8"));
            txtPhone.BorderBrush = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#D0D9E8"));
            bdPswBox.BorderBrush = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#D0D9E8"));
            bdconfirmPswBox.BorderBrush = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#D0D9E8"));
        }
        private void MyPasswordBox_PreviewCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            // Setting CanExecute to false and marking these three clipboard commands handled
            // disables them on the password boxes, so a password cannot be copied out or pasted
            // in.
            if (e.Command == ApplicationCommands.Cut || e.Command == ApplicationCommands.Copy || e.Command == ApplicationCommands.Paste)
            {
                e.CanExecute = false;
                e.Handled = true;
            }
        }
        private void btnPhone_Click(object sender, RoutedEventArgs e)
        {
            txtPhone.Text = string.Empty;
        }

        private void btnPwd_Click(object sender, RoutedEventArgs e)
        {
            pswBox.Clear();
        }

        private void btnConfirmPwd_Click(object sender, RoutedEventArgs e)
        {
            confirmPswBox.Clear();
        }

        private void txtPhone_GotFocus(object sender, RoutedEventArgs e)
        {
            txtPhone.BorderBrush = ResourceUtil.GetMainBrush();
            btnPhone.Visibility = Visibility.Visible;
        }

        private void txtPhone_LostFocus(object sender, RoutedEventArgs e)
        {
            txtPhone.BorderBrush = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#D0D9E8"));
            // Hidden rather than Collapsed keeps the button's layout space, so the field does not
            // shift as focus comes and goes.
            btnPhone.Visibility = Visibility.Hidden;
        }

        private void txtVerifyCode_GotFocus(object sender, RoutedEventArgs e)
        {
            bdVerifyCode.BorderBrush = ResourceUtil.GetMainBrush();
        }

        private void txtVerifyCode_LostFocus(object sender, RoutedEventArgs e)
        {
            bdVerifyCode.BorderBrush = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#D0D9E8"));
        }

        private void pswBox_GotFocus(object sender, RoutedEventArgs e)
        {
            bdPswBox.BorderBrush = ResourceUtil.GetMainBrush();
            btnPwd.Visibility = Visibility.Visible;
        }

        private void pswBox_LostFocus(object sender, RoutedEventArgs e)
        {
            bdPswBox.BorderBrush = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#D0D9E8"));
            btnPwd.Visibility = Visibility.Hidden;

        }

        private void confirmPswBox_GotFocus(object sender, RoutedEventArgs e)
        {
            bdconfirmPswBox.BorderBrush = ResourceUtil.GetMainBrush();

            btnConfirmPwd.Visibility = Visibility.Visible;
        }

        private void confirmPswBox_LostFocus(object sender, RoutedEventArgs e)
        {
            bdconfirmPswBox.BorderBrush = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#D0D9E8"));
            btnConfirmPwd.Visibility = Visibility.Hidden;
        }

        private void Button_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            //获取验证码
            if (!ValidatorHelper.IsMobile(this.txtPhone.Text))
            {
                // Marking the tunnelling preview event handled stops the press from reaching the
                // button, so its click action never runs and only the toast appears; a valid
                // number leaves the event alone and the click proceeds.
                e.Handled = true;
                Toast.Show("请输入正确的手机号");
                return;
            }
        }
    }
}
