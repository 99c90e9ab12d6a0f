/*
 * Code-behind for a user control that focuses txt once loaded and marks left clicks on a Border as
 * handled so they stop there.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Cashier.Main.Views.Goods
{
    /// <summary>
    /// TemporaryGoodsView.xaml 的交互逻辑
    /// </summary>
    public partial class TemporaryGoodsView : UserControl
    {
        public TemporaryGoodsView()
        {
            InitializeComponent();
            // Focusing waits for Loaded, since the box cannot take focus before it is in the
            // visual tree.
            Loaded += TemporaryGoodsView_Loaded;
        }

        private void TemporaryGoodsView_Loaded(object sender, RoutedEventArgs e)
        {
            txt.Focus();
        }

        /// <summary>
        /// 点击后，避免event往外传
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Border_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            e.Handled = true;
        }
    }
}
