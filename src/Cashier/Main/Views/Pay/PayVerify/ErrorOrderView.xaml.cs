/*
 * A window that takes its view model from the global container, closes when its button is clicked,
 * and shows its content in a data grid. When the window closes, it detaches the keyboard region
 * host from the region manager. Mouse wheel input over the grid is passed to the element named
 * scroll, one line per wheel event.
 */
using Cashier.Infrastructure;
using Cashier.Main.ViewModels.Pay.PayVerify;
using Cashier.UI.Controls;
using Prism.Regions;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Cashier.Main.Views.Pay.PayVerify
{
    /// <summary>
    /// ErrorOrderView.xaml 的交互逻辑
    /// </summary>
    public partial class ErrorOrderView : XWindow
    {
        public ErrorOrderView()
        {
            InitializeComponent();
            // Resolved by type and shown as a window, so no navigation gives it its view model.
            DataContext = GlobalContainer.Resolve<ErrorOrderViewModel>();

            this.Closed += ErrorOrderView_Closed;
        }

        /// <summary>
        /// Setting the attached region manager to null on close cuts the keyboard host off from
        /// Prism region management once the window is gone.
        /// </summary>
        private void ErrorOrderView_Closed(object sender, EventArgs e)
        {
            RegionManager.SetRegionManager(this.KeyboardRegionHost, null);
        }

        private void Button_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }
        /// <summary>
        /// 鼠标滚动事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void DataGrid_PreviewMouseWheel(object sender, MouseWheelEventArgs e)
        {
            if (this.scroll != null)
            {
                // A positive Delta scrolls up, and a zero or negative Delta scrolls down. Marking
                // the event handled keeps the grid from also scrolling itself.
                if (e.Delta > 0)
                {
                    this.scroll.LineUp();
                }
                else
                {
                    this.scroll.LineDown();
                }
                e.Handled = true;
            }
        }
    }
}
