/*
 * Quantity entry window: once loaded, the box gets focus with its text selected so typing replaces
 * it; Cancel closes the window.
 */
using System.Windows;

namespace Cashier.Main.Views.Goods
{
    /// <summary>
    /// ProductNumInput.xaml 的交互逻辑
    /// </summary>
    public partial class ProductNumInput : Window
    {
        public ProductNumInput()
        {
            InitializeComponent();
            Loaded += (s, e) =>
            {
                txtQuantity.Focus();
                txtQuantity.SelectAll();
            };
        }

        private void BtnCancel_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }
    }
}
