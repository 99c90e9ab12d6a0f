/*
 * Only runs InitializeComponent; what the view shows comes from its markup and bindings.
 */
using System.Windows.Controls;

namespace Product.Stock.Views
{
    /// <summary>
    /// ReplenishManagementView.xaml 的交互逻辑
    /// </summary>
    public partial class ReplenishManagementView : UserControl
    {
        public ReplenishManagementView()
        {
            InitializeComponent();
        }
    }
}
