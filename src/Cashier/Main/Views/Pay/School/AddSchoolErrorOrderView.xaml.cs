/*
 * Loads the control's XAML layout and marks left-button presses on its grid as handled, so the
 * routed event stops bubbling to ancestor elements.
 */
using System.Windows.Controls;
using System.Windows.Input;

namespace Cashier.Main.Views.Pay.School
{
    /// <summary>
    /// AddSchoolErrorOrderView.xaml 的交互逻辑
    /// </summary>
    public partial class AddSchoolErrorOrderView : UserControl
    {
        public AddSchoolErrorOrderView()
        {
            InitializeComponent();
        }

        private void Grid_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            e.Handled = true;
        }
    }
}
