/*
 * Guards the warehouse-out combo box: a left click is dropped when offline, or when the bound view
 * model's OrtherViewCheck returns true.
 */
using Product.Controls.Controls;
using Product.Infrastructure.Utils;
using Product.Stock.ViewModels.Single;
using System;
using System.Windows.Controls;
using System.Windows.Input;

namespace Product.Stock.Views.Single
{
    /// <summary>
    /// WarehouseOutView.xaml 的交互逻辑
    /// </summary>
    public partial class WarehouseOutView : UserControl
    {
        public WarehouseOutView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The early return keeps OrtherViewCheck from running while offline; if DataContext is not
        /// a StockSingleBaseViewModel, only the online check applies.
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
