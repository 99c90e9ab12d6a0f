/*
 * Code-behind for a user control that loads its XAML and marks left presses on its grid handled,
 * so they stop bubbling to parent elements.
 */
using System.Windows.Controls;
using System.Windows.Input;

namespace Cashier.Main.Views.Pay.Scan
{
    /// <summary>
    /// AddErrorOrderView.xaml 的交互逻辑
    /// </summary>
    public partial class AddErrorOrderView : UserControl
    {
        public AddErrorOrderView()
        {
            InitializeComponent();
        }

        private void grid_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            e.Handled = true;
        }
    }
}
