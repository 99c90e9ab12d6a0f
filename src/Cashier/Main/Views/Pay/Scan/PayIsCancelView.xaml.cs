/*
 * Code-behind for a user control that loads its XAML and marks left presses on its grid handled,
 * so they do not bubble further up.
 */
using System.Windows.Controls;
using System.Windows.Input;

namespace Cashier.Main.Views.Pay.Scan
{
    /// <summary>
    /// PayIsCancelView.xaml 的交互逻辑
    /// </summary>
    public partial class PayIsCancelView : UserControl
    {
        public PayIsCancelView()
        {
            InitializeComponent();
        }

        private void grid_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            e.Handled = true;
        }
    }
}
