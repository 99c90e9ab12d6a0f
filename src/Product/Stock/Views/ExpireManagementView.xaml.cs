/*
 * Watches scrolling and asks the view model for the next page near the bottom.
 */
using Product.Stock.ViewModels;
using System.Windows;
using System.Windows.Controls;

namespace Product.Stock.Views
{
    /// <summary>
    /// 保质期管理：按保质期状态列出批次，滚动到底部时加载下一页
    /// </summary>
    public partial class ExpireManagementView : UserControl
    {
        public ExpireManagementView()
        {
            InitializeComponent();
        }

        private void ScrollViewer_ScrollChanged(object sender, ScrollChangedEventArgs e)
        {
            // Only downward scrolls within 16 units of the end count. With an extent of 1000 and a
            // viewport of 400, loading fires from offset 584, and each further step down fires it
            // again.
            if (e.VerticalChange > 0 && e.VerticalOffset + e.ViewportHeight >= e.ExtentHeight - 16)
            {
                (DataContext as ExpireManagementViewModel)?.QueryNextPage();
            }
        }
    }
}
