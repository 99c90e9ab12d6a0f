/*
 * The code-behind just calls InitializeComponent; behaviour is defined in the XAML and bindings.
 */
using System.Windows.Controls;

namespace Product.Stock.Views
{
    /// <summary>
    /// InventorySettingView.xaml 的交互逻辑
    /// </summary>
    public partial class InventorySettingView : UserControl
    {
        public InventorySettingView()
        {
            InitializeComponent();
        }
    }
}
