/*
 * Code-behind that loads its XAML and marks left mouse presses on its grid as handled, so they do
 * not bubble up to parent elements.
 */
using Product.Main.ViewModel;
using System.Windows.Controls;
using System.Windows.Input;

namespace Product.Main.Views
{
    /// <summary>
    /// AiCreateImageView.xaml 的交互逻辑
    /// </summary>
    public partial class AiCreateImageView : UserControl
    {
        public AiCreateImageView()
        {
            InitializeComponent();
        }

        private void grid_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            e.Handled = true;
        }
    }
}
