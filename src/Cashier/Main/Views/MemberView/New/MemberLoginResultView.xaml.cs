/*
 * Code-behind that loads its XAML and stops left-button presses from bubbling past the wired
 * element.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Cashier.Main.Views.MemberView.New
{
    /// <summary>
    /// MemberLoginResultView.xaml 的交互逻辑
    /// </summary>
    public partial class MemberLoginResultView : UserControl
    {
        public MemberLoginResultView()
        {
            InitializeComponent();
        }

        private void grid_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // Handled ends the routed press here, so ancestors get no MouseLeftButtonDown.
            e.Handled = true;
        }
    }
}
