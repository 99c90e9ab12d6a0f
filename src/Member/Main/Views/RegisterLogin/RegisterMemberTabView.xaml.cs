/*
 * Loads the control's XAML and marks left-button presses on its grid handled, so ancestors'
 * ordinary MouseLeftButtonDown handlers do not react to them.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Member.Main.Views.RegisterLogin
{
    /// <summary>
    /// RegisterMemberTabView.xaml 的交互逻辑
    /// </summary>
    public partial class RegisterMemberTabView : UserControl
    {
        public RegisterMemberTabView()
        {
            InitializeComponent();
        }

        private void grid_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            e.Handled = true;
        }
    }
}
