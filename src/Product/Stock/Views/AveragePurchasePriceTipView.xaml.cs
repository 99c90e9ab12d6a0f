/*
 * Only loads the XAML through InitializeComponent; content and behaviour are defined in the
 * markup.
 */
using System.Windows.Controls;

namespace Product.Stock.Views
{
    /// <summary>
    /// AveragePurchasePriceTipView.xaml 的交互逻辑
    /// </summary>
    public partial class AveragePurchasePriceTipView : UserControl
    {
        public AveragePurchasePriceTipView()
        {
            InitializeComponent();
        }
    }
}
