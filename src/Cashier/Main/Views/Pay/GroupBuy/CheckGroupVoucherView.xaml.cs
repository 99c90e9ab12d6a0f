/*
 * Code-behind for the group voucher check view: once loaded it takes keyboard focus itself, and it
 * stops left mouse presses on its grid.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Size = System.Windows.Size;

namespace Cashier.Main.Views.Pay.GroupBuy
{
    /// <summary>
    /// CheckGroupVoucherView.xaml 的交互逻辑
    /// </summary>
    public partial class CheckGroupVoucherView : UserControl
    {
        public CheckGroupVoucherView()
        {
            InitializeComponent();

            // Focus is asked for in Loaded, when the control is in the visual tree; the call has
            // no effect if the control is not focusable.
            this.Loaded += (s, e) => this.Focus();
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
