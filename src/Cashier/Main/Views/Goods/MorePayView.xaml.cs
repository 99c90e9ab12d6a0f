/*
 * Code-behind that loads its XAML layout and marks left mouse presses on its grid as handled.
 */
using System.Windows.Controls;
using System.Windows.Input;
using Cashier.Main.ViewModels.Goods;

namespace Cashier.Main.Views.Goods
{
    /// <summary>
    /// MorePayView.xaml 的交互逻辑
    /// </summary>
    public partial class MorePayView : UserControl
    {
        public MorePayView()
        {
            InitializeComponent();
        }
        private void Grid_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // Marking the press handled stops it from bubbling up to parent elements.
            e.Handled = true;
        }
    }
}
