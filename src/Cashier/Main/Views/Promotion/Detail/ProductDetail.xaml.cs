/*
 * Constructor-only code-behind: it loads the control's XAML content and adds no handlers or state.
 */
using System.Windows.Controls;

namespace Cashier.Main.Views.Promotion.Detail
{
    /// <summary>
    /// ProductDetail.xaml 的交互逻辑
    /// </summary>
    public partial class ProductDetail : UserControl
    {
        public ProductDetail()
        {
            InitializeComponent();
        }
    }
}
