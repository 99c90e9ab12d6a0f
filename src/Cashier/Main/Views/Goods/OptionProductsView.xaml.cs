/*
 * Code-behind for an add-on options view that loads its XAML and marks left mouse presses on its
 * grid as handled, so they do not bubble to parent elements.
 */
using NLog;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Cashier.Main.ViewModels.Goods;

namespace Cashier.Main.Views.Goods
{
    /// <summary>
    /// 加料选项
    /// </summary>
    public partial class OptionProductsView : UserControl
    {
        public OptionProductsView()
        {
            InitializeComponent();
        }

        private void Grid_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            e.Handled = true;
        }
    }
}
