/*
 * Code-behind for this view: it only builds the XAML content and marks left-button presses on the
 * border as handled, so those clicks do not bubble to any enclosing element.
 */
using System.Windows;
using System.Windows.Media.Animation;
using Cashier.Common.Services;
using HandyControl.Controls;
using Shared.Util.Extensions;

namespace Product.Main.Views
{
    /// <summary>
    /// ProductGetOrderView.xaml 的交互逻辑
    /// </summary>
    public partial class ProductGetOrderView
    {
        public ProductGetOrderView()
        {
            InitializeComponent();
        }
        private void Border_MouseLeftButtonDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            e.Handled = true;
        }
    }
}
