/*
 * Code-behind for a user control whose grid handler marks left mouse presses handled, so clicks on
 * it don't bubble up to its ancestors.
 */
using System.Windows.Controls;
using System.Windows.Input;

namespace Cashier.Main.Views.Activation
{
    /// <summary>
    /// AccessStatusView.xaml 的交互逻辑
    /// </summary>
    public partial class AccessStatusView : UserControl
    {
        public AccessStatusView()
        {
            InitializeComponent();
        }

        private void Grid_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            e.Handled = true;
        }
    }
}
