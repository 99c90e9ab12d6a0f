/*
 * Code-behind for a coupon add-on options control that takes focus once loaded and marks left
 * presses on its grid as handled.
 */
using Cashier.UI.Controls;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Cashier.Main.ViewModels.Goods;

namespace Cashier.Main.Views.Goods
{
    /// <summary>
    /// 加料选项
    /// </summary>
    public partial class CouponOptionProductsView : UserControl
    {
        public CouponOptionProductsView()
        {
            InitializeComponent();
            Loaded += (s, e) =>
            {
                // Focus is requested in Loaded, once the control is in a visual tree, rather than
                // in the constructor.
                Focus();
            };
        }
        private void Grid_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            e.Handled = true;
        }
    }
}
