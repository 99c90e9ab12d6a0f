/*
 * Code-behind that does nothing beyond loading this user control's XAML-defined content when
 * constructed.
 */
using System.Windows.Controls;

namespace Cashier.Main.Views.Pay.Wap
{
    /// <summary>
    /// AddOfflineOrderView.xaml 的交互逻辑
    /// </summary>
    public partial class AddOfflineOrderView : UserControl
    {
        public AddOfflineOrderView()
        {
            InitializeComponent();
        }
    }
}
