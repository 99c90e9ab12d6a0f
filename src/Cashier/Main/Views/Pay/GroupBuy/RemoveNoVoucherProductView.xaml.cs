/*
 * Code-behind for the view that removes products without a voucher; the constructor only loads its
 * XAML.
 */
using System.Windows.Controls;

namespace Cashier.Main.Views.Pay.GroupBuy
{
    /// <summary>
    /// RemoveNoVoucherProductView.xaml 的交互逻辑
    /// </summary>
    public partial class RemoveNoVoucherProductView : UserControl
    {
        public RemoveNoVoucherProductView()
        {
            InitializeComponent();
        }
    }
}
