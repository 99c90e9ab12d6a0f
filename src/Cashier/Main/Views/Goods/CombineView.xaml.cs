/*
 * Code-behind for a pop-up view that loads its XAML and stops left-button presses from bubbling.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Cashier.Main.Views.Goods
{
    /// <summary>
    /// 添加组合子商品弹窗
    /// </summary>
    public partial class CombineView : UserControl
    {
        public CombineView()
        {
            InitializeComponent();
        }

        private void Border_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // Handled keeps the press from reaching ancestor elements.
            e.Handled = true;
        }
    }
}
