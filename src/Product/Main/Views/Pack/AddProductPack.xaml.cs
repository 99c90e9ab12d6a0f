/*
 * Code-behind for the add-product-pack form that takes keyboard focus as soon as it loads.
 */
using System.Windows;
using System.Windows.Controls;

namespace Product.Main.Views.Pack
{
    /// <summary>
    /// AddProductPack.xaml 的交互逻辑
    /// </summary>
    public partial class AddProductPack : UserControl
    {
        public AddProductPack()
        {
            InitializeComponent();
        }

        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            // A UserControl is not focusable by default, so without this line the Focus call would
            // not take focus.
            this.Focusable = true;
            this.Focus();
        }
    }
}
