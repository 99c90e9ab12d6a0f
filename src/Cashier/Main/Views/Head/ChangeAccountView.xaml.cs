/*
 * Code-behind that loads its XAML and consumes left-button presses on the element wired to the
 * handler.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Cashier.Main.Views.Head
{
    /// <summary>
    /// ChangeAccountView.xaml 的交互逻辑
    /// </summary>
    public partial class ChangeAccountView : UserControl
    {
        public ChangeAccountView()
        {
            InitializeComponent();
        }

        private void Grid_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // Marked handled so ancestor elements never see this press.
            e.Handled= true;
        }
    }
}
