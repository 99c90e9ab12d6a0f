/*
 * Code-behind that loads its XAML and marks left mouse presses on its grid as handled, which keeps
 * them from bubbling up to the containers above.
 */
using Product.Main.ViewModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Product.Main.Views
{
    /// <summary>
    /// CloudProductView.xaml 的交互逻辑
    /// </summary>
    public partial class CloudProductView : UserControl
    {
        public CloudProductView()
        {
            InitializeComponent();
            
        }
        private void grid_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            e.Handled = true;
        }
    }
}
