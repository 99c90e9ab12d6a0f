/*
 * Code-behind for the multi-spec product list that asks its view model for the next page when the
 * scroll view nears the bottom. this_Loaded caches the view model from DataContext, and
 * ScrollChanged uses that cache.
 */
using Product.Main.ViewModel.MultipleSpec;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace Product.Main.Views.MultipleSpec
{
    /// <summary>
    /// MultipleSpecProductListView.xaml 的交互逻辑
    /// </summary>
    public partial class MultipleSpecProductListView : UserControl
    {
        /// <summary>
        /// Stays null until Loaded finds a MultipleSpecProductListViewModel as DataContext, and
        /// while it is null, scrolling loads no pages.
        /// </summary>
        private MultipleSpecProductListViewModel? _vm;

        public MultipleSpecProductListView()
        {
            InitializeComponent();
        }

        private void this_Loaded(object sender, RoutedEventArgs e)
        {
            if (this.DataContext is MultipleSpecProductListViewModel viewModel)
            {
                this._vm = viewModel;
            }
        }

        private void PosScrollViewer_ScrollChanged(object sender, ScrollChangedEventArgs e)
        {
            double verticalOffset = e.VerticalOffset;
            //滚动条的可见高度
            double viewportHeight = e.ViewportHeight;
            //滚动条中的内容高度
            double extentHeight = e.ExtentHeight;

            // Fires within 16 units of the end: with a viewport of 500 and an extent of 1000, an
            // offset of 480 gives 980, which does not trigger, while 485 gives 985 > 984 and does.
            if (verticalOffset + viewportHeight > extentHeight - 16)
            {
                //正好到底部
                this._vm?.QueryNextPage();
            }
        }

        /// <summary>
        /// Scrolls the viewer back to the top on each render pass.
        /// </summary>
        protected override void OnRender(DrawingContext drawingContext)
        {
            this.scroll?.ScrollToTop();
        }
    }
}
