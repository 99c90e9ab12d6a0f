/*
 * Code-behind only loads the XAML layout; content and behavior come from markup and bindings.
 */
using System.Windows.Controls;

namespace Cashier.Main.Views.DataView
{
    /// <summary>
    /// ProductAllVolumeView.xaml 的交互逻辑
    /// </summary>
    public partial class ProductAllVolumeView : UserControl
    {
        public ProductAllVolumeView()
        {
            InitializeComponent();
        }
    }
}
