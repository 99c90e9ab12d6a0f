/*
 * Swallows left clicks on the warehouse-check combo box when offline or when the view model's
 * OrtherViewCheck reports true.
 */
using Product.Infrastructure.Utils;
using Product.Stock.ViewModels.Single;
using System;
using System.Windows.Controls;
using System.Windows.Input;

namespace Product.Stock.Views.Single
{
    /// <summary>
    /// WarehouseCheckView.xaml 的交互逻辑
    /// </summary>
    public partial class WarehouseCheckView : UserControl
    {
        public WarehouseCheckView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The offline case returns before the view model is consulted; a DataContext of another
        /// type lets the click through unchanged.
        /// </summary>
        private void ComboBox_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            if (!OnlineValidUtil.RequireOnline())
            {
                e.Handled = true;
                return;
            }

            if (DataContext is StockSingleBaseViewModel viewModel && viewModel.OrtherViewCheck())
            {
                e.Handled = true;
            }
        }
    }
}
