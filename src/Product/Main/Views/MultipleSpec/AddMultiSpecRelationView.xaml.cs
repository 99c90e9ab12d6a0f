/*
 * Code-behind for the multi-spec relation form that loads its XAML and marks left clicks on its
 * grid as handled so that they stop there.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Product.Main.Views.MultipleSpec
{
    /// <summary>
    /// AddMultiSpecRelationView.xaml 的交互逻辑
    /// </summary>
    public partial class AddMultiSpecRelationView : UserControl
    {
        public AddMultiSpecRelationView()
        {
            InitializeComponent();
        }

        private void grid_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            //禁止穿透点击
            e.Handled = true;
        }
    }
}
