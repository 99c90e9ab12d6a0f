/*
 * Only calls InitializeComponent to load the XAML; the code-behind adds no logic.
 */
using System.Windows.Controls;

namespace Product.Stock.Views.Bullet
{
    /// <summary>
    /// OperationView.xaml 的交互逻辑
    /// </summary>
    public partial class OperationView : UserControl
    {
        public OperationView()
        {
            InitializeComponent();
        }
    }
}
