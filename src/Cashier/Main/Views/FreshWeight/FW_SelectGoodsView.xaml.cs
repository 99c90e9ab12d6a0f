/*
 * Drives a vertically scrolling category strip with up and down buttons. Each button moves the
 * strip by 48 pixels, and ScrollChanged re-enables or disables the buttons from the new offset.
 * The button strip is shown only when the first category panel is taller than 96 pixels. Whenever
 * the product grid's visibility changes, the product list's inner ScrollViewer is sent back to the
 * top. The region manager is stored from the constructor but not otherwise used here.
 */
using System.Windows.Controls;
using Cashier.Common.Util;
using Cashier.Infrastructure;
using Cashier.Modules.Resources.Assests;
using Cashier.UIPro.Controls;
using Prism.Events;
using Prism.Regions;

namespace Cashier.Main.Views.FreshWeight
{
    /// <summary>
    /// FW_SelectGoodsView.xaml 的交互逻辑
    /// </summary>
    public partial class FW_SelectGoodsView : UserControl
    {
        private readonly IRegionManager _regionManager;

        public FW_SelectGoodsView(IRegionManager regionManager)
        {
            _regionManager = regionManager;
            InitializeComponent();
        }

        private void Up_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            Dispatcher.Invoke(() =>
            {
                // Subtracts one 48-pixel step from the current offset; the resulting ScrollChanged
                // updates both button states.
                oneLevelScroll.ScrollToVerticalOffset(oneLevelScroll.VerticalOffset - 48);
            });
        }

        private void Down_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            Dispatcher.Invoke(() =>
            {
                oneLevelScroll.ScrollToVerticalOffset(oneLevelScroll.VerticalOffset + 48);
            });
        }

        private void SetUpDownStatus(double offset)
        {
            Dispatcher.Invoke(() =>
            {
                // Example with ScrollableHeight 200: at offset 0 only Up is disabled, and at 200
                // only Down is disabled. If the content fits and ScrollableHeight is 0, both
                // buttons are disabled.
                DownBtn.IsEnabled = offset < oneLevelScroll.ScrollableHeight;
                UpBtn.IsEnabled = offset > 0;
            });
        }

        private void oneLevelScroll_ScrollChanged(object sender, ScrollChangedEventArgs e)
        {
            Dispatcher.Invoke(() =>
            {
                SetUpDownStatus(oneLevelScroll.VerticalOffset);
            });
        }

        private void oneLevelScroll_SizeChanged(object sender, System.Windows.SizeChangedEventArgs e)
        {
            Dispatcher.Invoke(() =>
            {
                // The button strip is visible only above 96 pixels; at exactly 96 it stays
                // collapsed. The check reads firstCategory's height, although it runs on the
                // scroll viewer's resize.
                bdScroll.Visibility = firstCategory.ActualHeight > 96 ? System.Windows.Visibility.Visible : System.Windows.Visibility.Collapsed;
            });
        }

        private void cGrid_IsVisibleChanged(object sender, System.Windows.DependencyPropertyChangedEventArgs e)
        {
            if (posProductItems2 != null)
            {
                // IsVisibleChanged fires on both show and hide. The first ScrollViewer found under
                // the product list is reset, so the list always reappears at its start.
                posProductItems2.FindVisualFristChildItem<ScrollViewer>()?.ScrollToTop();
            }
        }
    }
}
