/*
 * Code-behind for the member rights main view: besides loading its XAML, it marks left mouse
 * presses on its grid as handled, so they stop there and go no further up.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Xaml;

namespace Cashier.Main.Views.Pay.Member
{
    /// <summary>
    /// MemberRightMainView.xaml 的交互逻辑
    /// </summary>
    public partial class MemberRightMainView : UserControl
    {
        public MemberRightMainView()
        {
            InitializeComponent();

        }
        /// <summary>
        /// 屏蔽整染error效果
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void grid_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            e.Handled = true;
        }
    }
}
