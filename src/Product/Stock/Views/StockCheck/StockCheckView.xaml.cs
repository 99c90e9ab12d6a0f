/*
 * Stops the stock-check combo box from handling a left click whenever the StockCheckViewModel's
 * OrtherViewCheck returns true.
 */
using Product.Controls.Controls;
using Product.Infrastructure.Utils;
using Product.Stock.StockCheck.ViewModels;
using Product.Stock.ViewModels.Single;
using System.Windows.Controls;
using System.Windows.Input;

namespace Product.Stock.Views.StockCheck
{
    /// <summary>
    /// StockCheckView.xaml 的交互逻辑
    /// </summary>
    public partial class StockCheckView : UserControl
    {
        public StockCheckView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Only the view model check applies here, with no online check, and any other DataContext
        /// type lets the click through.
        /// </summary>
        private void ComboBox_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            if (DataContext is StockCheckViewModel viewModel && viewModel.OrtherViewCheck())
            {
                e.Handled = true;
            }
        }
    }
}
