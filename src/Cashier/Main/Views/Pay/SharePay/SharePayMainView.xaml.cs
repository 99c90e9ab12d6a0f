/*
 * Loads the XAML layout; a grid left-click handler marks the event handled so enclosing elements
 * never receive that bubbling press.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Threading;

namespace Cashier.Main.Views.Pay.SharePay
{
    public partial class SharePayMainView : UserControl
    {
        public SharePayMainView()
        {
            InitializeComponent();
        }

        private void Grid_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            e.Handled = true;
        }
    }
}
