/*
 * Code-behind for the cash payment view: it loads its XAML content and marks left mouse presses on
 * the cash grid as handled.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Cashier.Main.Views.Pay.Cash
{
    /// <summary>
    /// CashMainView.xaml 的交互逻辑
    /// </summary>
    public partial class CashMainView : UserControl
    {
        public CashMainView()
        {
            InitializeComponent();
        }
        /// <summary>
        /// 屏蔽整染error效果
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void cashGrid_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // A handled routed event no longer reaches parent elements' ordinary handlers as it
            // bubbles up.
            e.Handled = true;
        }
    }
}
