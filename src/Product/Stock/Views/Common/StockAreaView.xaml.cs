/*
 * Loads the area view's XAML through InitializeComponent and adds no code-behind logic.
 */
using System.Windows.Controls;

namespace Product.Stock.Views.Common
{
    /// <summary>
    /// AreaView.xaml 的交互逻辑
    /// </summary>
    public partial class AreaView : UserControl
    {
        public AreaView()
        {
            InitializeComponent();
        }
    }
}
