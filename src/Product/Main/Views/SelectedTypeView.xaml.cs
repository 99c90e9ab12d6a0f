/*
 * Code-behind for this view: it marks left mouse-button presses on its grid as handled, so they
 * stop bubbling to ancestor elements.
 */
using System.Windows.Input;

namespace Product.Main.Views
{
    /// <summary>
    /// SelectedTypeView.xaml 的交互逻辑
    /// </summary>
    public partial class SelectedTypeView
    {
        public SelectedTypeView()
        {
            InitializeComponent();
        }

        private void grid_MouseLeftButtonDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            e.Handled = true;
        }
    }
}
