/*
 * Only loads its XAML through InitializeComponent; the code-behind holds no further logic.
 */
using System.Windows.Controls;

namespace Product.Stock.Views
{
    /// <summary>
    /// InStockDetailView.xaml 的交互逻辑
    /// </summary>
    public partial class InStockDetailView : UserControl
    {
        public InStockDetailView()
        {
            InitializeComponent();
        }
    }
}
