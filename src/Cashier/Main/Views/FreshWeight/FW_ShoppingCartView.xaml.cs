/*
 * When the cart selection changes, scrolls the cart list's parent scroll viewer so the selected
 * row stays in view.
 */
using Cashier.UI.Controls;
using System;
using System.Windows;
using System.Windows.Controls;

namespace Cashier.Main.Views.FreshWeight;

/// <summary>
/// FW_ShoppingCartView.xaml 的交互逻辑
/// </summary>
public partial class FW_ShoppingCartView : UserControl
{
    public FW_ShoppingCartView()
    {
        InitializeComponent();
    }

    private void posOrderItem_SelectionChanged(object sender, SelectionChangedEventArgs e)
    {
        if (bdRemark == null) return;

        // Rows that fit on screen: 5 while the remark box is visible, otherwise 6. A list that
        // fits is never scrolled.
        int visibleCount = bdRemark.Visibility == Visibility.Visible ? 5 : 6;
        var listBox = sender as ListBox;
        if (listBox?.SelectedIndex >= 0 && posOrderItem.Items.Count > visibleCount)
        {
            var scrollViewer = posOrderItem.Parent as PosScrollViewer;
            if (scrollViewer == null) return;

            // Example: remark shown, 8 items. Index 3 scrolls to the top; index 6 falls through to
            // the bottom scroll.
            if (listBox.SelectedIndex < visibleCount)
            {
                scrollViewer.ScrollToVerticalOffset(0);
                return;
            }

            double offset = Math.Abs(scrollViewer.ExtentHeight - scrollViewer.ViewportHeight);
            scrollViewer.ScrollToVerticalOffset(offset + 80);
        }
    }
}
