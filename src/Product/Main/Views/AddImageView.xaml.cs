/*
 * Code-behind for a user control. Releasing the left mouse button over its grid asks a bound
 * AddImageViewModel to close; otherwise the control only loads its XAML.
 */
using Product.Main.ViewModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Product.Main.Views
{
    /// <summary>
    /// AddImageView.xaml 的交互逻辑
    /// </summary>
    public partial class AddImageView : UserControl
    {
        public AddImageView()
        {
            InitializeComponent();
        }

        private void Grid_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            if(this.DataContext is AddImageViewModel vm)
            {
                vm.Close();
            }
        }
    }
}
