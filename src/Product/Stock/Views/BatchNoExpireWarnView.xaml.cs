/*
 * Only calls InitializeComponent; everything the view shows or does comes from its XAML.
 */
using System.Windows.Controls;

namespace Product.Stock.Views
{
    /// <summary>
    /// BatchNoExpireWarnView.xaml 的交互逻辑
    /// </summary>
    public partial class BatchNoExpireWarnView : UserControl
    {
        public BatchNoExpireWarnView()
        {
            InitializeComponent();
        }
    }
}
