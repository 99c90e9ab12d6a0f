/*
 * Loads the XAML layout and handles left-button presses on the grid, stopping the bubbling event
 * before it reaches any enclosing element's handler.
 */
using System.Windows.Controls;
using System.Windows.Input;

namespace Cashier.Main.Views.Pay.School
{
    /// <summary>
    /// SchoolMainView.xaml 的交互逻辑
    /// </summary>
    public partial class SchoolMainView : UserControl
    {
        public SchoolMainView()
        {
            InitializeComponent();
        }

        private void grid_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            e.Handled = true;
        }
    }
}
