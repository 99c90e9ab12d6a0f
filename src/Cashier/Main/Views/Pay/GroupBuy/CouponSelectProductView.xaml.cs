/*
 * Code-behind for the coupon product selection view, which puts the cursor into its search box as
 * soon as the view has loaded.
 */
using Cashier.UI.Controls;
using System.Windows;
using System.Windows.Controls;

namespace Cashier.Main.Views.Pay.GroupBuy
{
    /// <summary>
    /// CouponSelectProductView.xaml 的交互逻辑
    /// </summary>
    public partial class CouponSelectProductView : UserControl
    {
        public CouponSelectProductView()
        {
            InitializeComponent();
            Loaded += (s, e) => this.searchTextBox.Focus();
        }
    }
}
