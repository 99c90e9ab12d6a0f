/*
 * Code-behind for the goods selection view that scrolls two areas by fixed steps and opens a tip
 * popup. The product list's inner ScrollViewer moves 400 pixels per page button. The category
 * strip moves 48 per arrow, and its arrows are enabled or disabled from the current offset on
 * every scroll change. The arrow border is shown only when the first category panel is taller than
 * 96.
 */
using Cashier.UI;
using Cashier.UI.Controls;
using Cashier.Common.Util;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Cashier.Model.Common.Event;

namespace Cashier.Main.Views.Goods
{
    /// <summary>
    /// SelectGoodsView.xaml 的交互逻辑
    /// </summary>
    public partial class SelectGoodsView : System.Windows.Controls.UserControl
    {
        public SelectGoodsView()
        {
            InitializeComponent();
            tipButton.Click += TipButton_Click;
        }

        private void TipButton_Click(object sender, RoutedEventArgs e)
        {
            tipPopup.IsOpen = true;
        }

        private void OnNextPageButtonClick(object sender, RoutedEventArgs e)
        {
            // The ScrollViewer is looked up in the product list's visual tree on each click; if
            // none is found yet, the click is ignored.
            var sv = posProductItems.FindVisualFristChildItem<ScrollViewer>();
            if (sv == null)
            {
                return;
            }
            var targetOffset = sv.VerticalOffset + 400;
            sv.ScrollToVerticalOffset(targetOffset);
        }
        private void OnPreviousPageButtonClick(object sender, RoutedEventArgs e)
        {
            var sv = posProductItems.FindVisualFristChildItem<ScrollViewer>();
            if (sv == null)
            {
                return;
            }
            // The ScrollViewer clamps offsets below zero or past ScrollableHeight, so paging at
            // either end stops there.
            var targetOffset = sv.VerticalOffset - 400;
            sv.ScrollToVerticalOffset(targetOffset);
        }
        private void Up_Click(object sender, MouseButtonEventArgs e)
        {
            oneLevelScroll.ScrollToVerticalOffset(oneLevelScroll.VerticalOffset - 48);
        }

        private void Down_Click(object sender, MouseButtonEventArgs e)
        {
            oneLevelScroll.ScrollToVerticalOffset(oneLevelScroll.VerticalOffset + 48);
        }

        private void SetUpDownStatus(double offset)
        {
            // If the content fits, ScrollableHeight is 0, so offset 0 disables both arrows; at
            // offset 48 of a ScrollableHeight of 200, both stay enabled.
            if (offset >= oneLevelScroll.ScrollableHeight)
            {
                DownBtn.IsEnabled = false;
            }
            else
            {
                DownBtn.IsEnabled = true;
            }
            if (offset <= 0)
            {
                UpBtn.IsEnabled = false;
            }
            else
            {
                UpBtn.IsEnabled = true;
            }
        }
        private void oneLevelScroll_ScrollChanged(object sender, ScrollChangedEventArgs e)
        {
            SetUpDownStatus(oneLevelScroll.VerticalOffset);
        }

        private void oneLevelScroll_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            bdScroll.Visibility = Visibility.Hidden;
            if (firstCategory.ActualHeight > 96)
            {
                bdScroll.Visibility = Visibility.Visible;
            }
            else
            {
                bdScroll.Visibility = Visibility.Hidden;
            }
        }
    }
}
