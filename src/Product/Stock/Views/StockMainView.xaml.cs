/*
 * Loads the stock main view's XAML through InitializeComponent; the constructor is the only code,
 * so the view adds no code-behind logic.
 */
using Product.Controls.Controls;
using Product.Infrastructure;
using Product.Infrastructure.Enums;
using Product.Stock.ViewModels;
using Product.Stock.ViewModels.Single;
using System.Windows.Controls;

namespace Product.Stock.Views
{
    /// <summary>
    /// StockMainView.xaml 的交互逻辑
    /// </summary>
    public partial class StockMainView : UserControl
    {
        public StockMainView()
        {
            InitializeComponent();
        }
    }
}
