/*
 * Code-behind whose only work is loading the view's XAML through InitializeComponent.
 */
using System.Windows.Controls;

namespace Cashier.Main.Views.Login
{
    /// <summary>
    /// LoginRetailcateringView.xaml 的交互逻辑
    /// </summary>
    public partial class LoginRetailcateringView : UserControl
    {
        public LoginRetailcateringView()
        {
            InitializeComponent();
        }
    }
}
