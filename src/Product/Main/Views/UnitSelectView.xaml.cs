/*
 * Code-behind for this view: it builds its XAML content and marks left mouse-button presses on the
 * grid as handled, so they stop bubbling to ancestors.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Product.Main.Views
{
    /// <summary>
    /// UnitSelectView.xaml 的交互逻辑
    /// </summary>
    public partial class UnitSelectView
    {
        public UnitSelectView()
        {
            InitializeComponent();
        }

        private void grd_MouseLeftButtonDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            e.Handled = true;
        }
    }
}
