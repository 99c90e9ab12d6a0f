/*
 * Code-behind for a paged price-history list: reaching the bottom of the scroll viewer asks the
 * bound view model for the next page. Left presses on bd are marked handled so they stop bubbling
 * to parent elements.
 */
using System.Windows.Controls;
using System.Windows.Input;

namespace Product.Detail.Views;
public partial class ProductPriceHistoryInfoView : UserControl
{
    ViewModels.ProductPriceHistoryInfoViewModel _vm;
    public ProductPriceHistoryInfoView()
    {
        InitializeComponent();
    }
    private void bd_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
    {
        e.Handled = true;
    }

    private void PosScrollViewer_ScrollChanged(object sender, ScrollChangedEventArgs e)
    {
        var verticalOffset = e.VerticalOffset;
        var viewportHeight = e.ViewportHeight;
        var extentHeight = e.ExtentHeight;
        // Requests a page once the viewport bottom reaches the content end, e.g. 400 + 100 >=
        // 500.
        if (verticalOffset + viewportHeight >= extentHeight)
        {
            // No page is requested when the DataContext is null or of another type.
            if (this.DataContext is ViewModels.ProductPriceHistoryInfoViewModel vm)
            {
                _vm = vm;
                _vm.QueryNextPage();
            }
        }
    }
}
