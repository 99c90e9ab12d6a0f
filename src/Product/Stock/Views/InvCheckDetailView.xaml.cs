/*
 * The code-behind only runs InitializeComponent; everything else is defined in the XAML.
 */
using System.Windows.Controls;

namespace Product.Stock.Views
{
    /// <summary>
    /// InvCheckDetailView.xaml 的交互逻辑
    /// </summary>
    public partial class InvCheckDetailView : UserControl
    {
        public InvCheckDetailView()
        {
            InitializeComponent();
        }
    }
}
