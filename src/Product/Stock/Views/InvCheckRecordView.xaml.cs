/*
 * Only calls InitializeComponent; the view's layout and bindings come from its markup.
 */
using System.Windows.Controls;

namespace Product.Stock.Views
{
    /// <summary>
    /// InvCheckRecordView.xaml 的交互逻辑
    /// </summary>
    public partial class InvCheckRecordView : UserControl
    {
        public InvCheckRecordView()
        {
            InitializeComponent();
        }
    }
}
