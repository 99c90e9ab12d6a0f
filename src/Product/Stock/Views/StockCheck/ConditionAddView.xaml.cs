/*
 * Loads the add-condition view's XAML through InitializeComponent and contains no further code.
 */
using Product.Infrastructure.Utils;
using System.Windows.Controls;

namespace Product.Stock.Views.StockCheck
{
    /// <summary>
    /// ConditionAddView.xaml 的交互逻辑
    /// </summary>
    public partial class ConditionAddView : UserControl
    {
        public ConditionAddView()
        {
            InitializeComponent();
        }
    }
}
