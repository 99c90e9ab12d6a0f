/*
 * Code-behind for a network check panel whose only logic stops left mouse presses on a Border from
 * bubbling up to parent elements.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Cashier.Main.Views
{
    /// <summary>
    /// NetworkCheckView.xaml 的交互逻辑
    /// </summary>
    public partial class NetworkCheckView : UserControl
    {
        public NetworkCheckView()
        {
            InitializeComponent();
        }

        private void Border_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            e.Handled = true;
        }
    }
}
