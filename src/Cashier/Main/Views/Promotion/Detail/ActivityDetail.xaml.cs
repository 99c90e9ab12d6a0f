/*
 * Code-behind whose sole work is loading the XAML-defined content of this user control on
 * construction.
 */
using System.Windows.Controls;

namespace Cashier.Main.Views.Promotion.Detail
{
    /// <summary>
    /// ActivityDetail.xaml 的交互逻辑
    /// </summary>
    public partial class ActivityDetail : UserControl
    {
        public ActivityDetail()
        {
            InitializeComponent();
        }
    }
}
