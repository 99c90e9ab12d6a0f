/*
 * Code-behind for a user control that loads its XAML and marks left presses on its grid handled,
 * so parents never receive them.
 */
using System.Windows.Controls;
using System.Windows.Input;

namespace Cashier.Main.Views.Pay.Scan
{
    /// <summary>
    /// PayFailView.xaml 的交互逻辑
    /// </summary>
    public partial class PayFailView : UserControl
    {
        public PayFailView()
        {
            InitializeComponent();
        }

        private void grid_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            e.Handled = true;
        }
    }
}
