/*
 * Gates the warehouse-cancel combo box so a left click is swallowed when the app is offline or
 * when the view model's OrtherViewCheck returns true.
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
    /// WarehouseCancelView.xaml 的交互逻辑
    /// </summary>
    public partial class WarehouseCancelView : UserControl
    {
        public WarehouseCancelView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The online check runs first and returns early, so OrtherViewCheck is skipped when
        /// offline; handling the tunneling event keeps the combo box from reacting.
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
