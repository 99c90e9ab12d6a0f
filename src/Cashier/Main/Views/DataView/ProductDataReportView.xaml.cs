/*
 * Code-behind only loads the XAML layout; content and behavior come from markup and bindings.
 */
using System.Windows.Controls;

namespace Cashier.Main.Views.DataView
{
    /// <summary>
    /// ProductDataReportView.xaml 的交互逻辑
    /// </summary>
    public partial class ProductDataReportView : UserControl
    {
        public ProductDataReportView()
        {
            InitializeComponent();
        }
    }
}
