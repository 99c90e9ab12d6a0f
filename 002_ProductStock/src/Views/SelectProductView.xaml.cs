using Product.Stock.ViewModels;
using System.Windows;
using System.Windows.Controls;

namespace Product.Stock.Views
{
    /// <summary>
    /// 选择商品 dialog: categories on the left, the products of the picked category on the right.
    /// </summary>
    public partial class SelectProductView : UserControl
    {
        public SelectProductView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Hands the view to the view model once loaded, which then focuses the search box.
        /// </summary>
        private void SelectProductView_Loaded(object sender, RoutedEventArgs e)
        {
            (DataContext as SelectProductViewModel)?.LoadedCommand.Execute(this);
        }
    }
}
