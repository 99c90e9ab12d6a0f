/*
 * Only loads the control's XAML-defined content when constructed; no handlers or fields are added
 * here.
 */
using System.Windows.Controls;

namespace Cashier.Main.Views.Promotion.Detail
{
    /// <summary>
    /// RuleDetail.xaml 的交互逻辑
    /// </summary>
    public partial class RuleDetail : UserControl
    {
        public RuleDetail()
        {
            InitializeComponent();
        }
    }
}
