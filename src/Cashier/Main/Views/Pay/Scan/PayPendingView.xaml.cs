/*
 * Code-behind for a view with a tip popup. Clicking the tip button opens or closes the popup, and
 * a left press elsewhere in the view closes it while it is open. Left presses on the pending grid
 * are marked handled so they stop bubbling.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Cashier.Main.Views.Pay.Scan
{
    /// <summary>
    /// PayPendingView.xaml 的交互逻辑
    /// </summary>
    public partial class PayPendingView : UserControl
    {
        public PayPendingView()
        {
            InitializeComponent();
            this.tipButton.MouseLeftButtonDown += TipButton_MouseLeftButtonDown;
            this.PreviewMouseLeftButtonDown += PayPendingView_PreviewMouseLeftButtonDown;
        }

        private void TipButton_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            this.tipPopup.IsOpen = !this.tipPopup.IsOpen;
        }

        private void PayPendingView_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // IsMouseOver keeps a press inside the popup from closing it, and a press anywhere
            // else in the view does close it.
            if (this.tipPopup.IsOpen == true && this.tipPopup.IsMouseOver == false)
            {
                this.tipPopup.IsOpen = false;
            }
        }



        private void paypendingGrid_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            e.Handled = true;
        }
    }
}
