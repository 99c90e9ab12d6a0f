/*
 * Hosts a XAML-defined control whose code only marks left mouse presses on a grid as handled, so
 * they stop bubbling to parent elements.
 */
using System.Windows.Controls;
using System.Windows.Input;

namespace Cashier.Main.Views.FreshWeight
{
    /// <summary>
    /// FW_GetOrderView.xaml 的交互逻辑
    /// </summary>
    public partial class FW_GetOrderView : UserControl
    {
        public FW_GetOrderView()
        {
            InitializeComponent();
        }

        private void Grid_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            e.Handled = true;
        }
    }
}
