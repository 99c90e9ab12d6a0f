/*
 * Code-behind for the product pack list that requests the next page from its view model when the
 * user scrolls to the bottom. root_Loaded caches the view model from DataContext, and the
 * ScrollChanged handler relies on that cache.
 */
using Product.Main.ViewModel.Pack;
using System.Windows;
using System.Windows.Controls;

namespace Product.Main.Views.Pack
{
    /// <summary>
    /// ProductPackList.xaml 的交互逻辑
    /// </summary>
    public partial class ProductPackList : UserControl
    {
        /// <summary>
        /// Stays null unless Loaded finds a ProductPackListViewModel as DataContext, and while it
        /// is null, no paging happens.
        /// </summary>
        private ProductPackListViewModel? _vm;

        public ProductPackList()
        {
            InitializeComponent();
        }

        private void root_Loaded(object sender, RoutedEventArgs e)
        {
            if (this.DataContext is ProductPackListViewModel viewModel)
            {
                this._vm = viewModel;
            }
        }

        private void poscroll_ScrollChanged(object sender, ScrollChangedEventArgs e)
        {
            double verticalOffset = e.VerticalOffset;
            //滚动条的可见高度
            double viewportHeight = e.ViewportHeight;
            //滚动条中的内容高度
            double extentHeight = e.ExtentHeight;

            // The 5-unit slack triggers slightly before the exact bottom: with a viewport of 400
            // and an extent of 1000, an offset of 595 gives 1000 >= 1000, which requests a page.
            if (verticalOffset + viewportHeight + 5 >= extentHeight)
            {
                this._vm?.NextPage();
            }
        }
    }
}
