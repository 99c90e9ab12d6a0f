/*
 * Only loads the markup through InitializeComponent; the code-behind holds no logic.
 */
using System.Windows.Controls;

namespace Product.Stock.Views.Bullet
{
    /// <summary>
    /// BatchInfoView.xaml 的交互逻辑
    /// </summary>
    public partial class BatchInfoView : UserControl
    {
        public BatchInfoView()
        {
            InitializeComponent();
        }
    }
}
