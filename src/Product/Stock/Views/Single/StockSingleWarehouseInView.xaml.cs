/*
 * Blocks the warehouse-in combo box click while offline, or when the StockSingleBaseViewModel's
 * OrtherViewCheck returns true.
 */
using Product.Infrastructure.Utils;
using Product.Stock.ViewModels.Single;
using System;
using System.Windows.Controls;
using System.Windows.Input;

namespace Product.Stock.Views.Single
{
    /// <summary>
    /// WarehouseInView.xaml 的交互逻辑
    /// </summary>
    public partial class WarehouseInView : UserControl
    {
        public WarehouseInView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Marking the preview event handled stops the combo box from receiving the click; the
        /// online test comes first and short-circuits the view model call.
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
