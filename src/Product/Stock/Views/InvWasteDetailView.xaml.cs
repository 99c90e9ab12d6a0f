/*
 * Only loads the XAML through InitializeComponent; there is no logic in the code-behind.
 */
using System.Windows.Controls;

namespace Product.Stock.Views
{
    /// <summary>
    /// InvWasteDetailView.xaml 的交互逻辑
    /// </summary>
    public partial class InvWasteDetailView : UserControl
    {
        public InvWasteDetailView()
        {
            InitializeComponent();
        }
    }
}
