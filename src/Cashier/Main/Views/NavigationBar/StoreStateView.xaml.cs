/*
 * Code-behind whose only work is loading the view's XAML through InitializeComponent.
 */
using System.Windows.Controls;

namespace Cashier.Main.Views.NavigationBar
{
    /// <summary>
    /// StoreStateView.xaml 的交互逻辑
    /// </summary>
    public partial class StoreStateView : UserControl
    {
        public StoreStateView()
        {
            InitializeComponent();
        }
    }
}
