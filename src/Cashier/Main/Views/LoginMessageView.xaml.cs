/*
 * Code-behind for a phone-plus-verification-code login form that handles focus styling, clearing
 * and a phone check. The phone box and the border around the code box take the main brush while
 * focused and return to #D0D9E8 when focus leaves. The phone clear button is visible only during
 * focus. Before the code button can act, its preview mouse-down handler checks the phone text with
 * ValidatorHelper.IsMobile.
 */
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows;
using Cashier.Common.Util;
using System.Windows.Input;
using Cashier.Common.Helper;
using Cashier.UIPro.Prompt;
using ValidatorHelper = Cashier.UIPro.Controls.ValidatorHelper;

namespace Cashier.Main.Views
{
    /// <summary>
    /// LoginMessageView.xaml 的交互逻辑
    /// </summary>
    public partial class LoginMessageView : UserControl
    {
        public LoginMessageView()
        {
            InitializeComponent();
            bdVerifyCode.BorderBrush = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#D0D9E8"));
            txtPhone.BorderBrush = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#D0D9E8"));
        }

        private void txtVerifyCode_GotFocus(object sender, RoutedEventArgs e)
        {
            bdVerifyCode.BorderBrush = ResourceUtil.GetMainBrush();
        }

        private void txtVerifyCode_LostFocus(object sender, RoutedEventArgs e)
        {
            bdVerifyCode.BorderBrush = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#D0D9E8"));
        }

        private void txtPhone_GotFocus(object sender, RoutedEventArgs e)
        {
            txtPhone.BorderBrush = ResourceUtil.GetMainBrush();
            // The clear button appears only while the phone box has focus, and its LostFocus
            // partner hides it again.
            btnPhone.Visibility = Visibility.Visible;
        }

        private void txtPhone_LostFocus(object sender, RoutedEventArgs e)
        {
            txtPhone.BorderBrush = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#D0D9E8"));
            btnPhone.Visibility = Visibility.Hidden;
        }

        private void btnPhone_Click(object sender, RoutedEventArgs e)
        {
            txtPhone.Text = string.Empty;
        }

        private void Button_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            //获取验证码
            if (!ValidatorHelper.IsMobile(this.txtPhone.Text))
            {
                // For an invalid phone number, handling the preview press cancels the button's
                // click and shows a toast instead.
                e.Handled = true;
                Toast.Show("请输入正确的手机号");
                return;
            }
        }
    }
}
