/*
 * Code-behind for a user control whose constructor only loads its XAML content; it defines no
 * other members.
 */
using System.Windows;
using System.Windows.Controls;

namespace Cashier.Main.Views
{
    /// <summary>
    /// LoginChangeStoreView.xaml 的交互逻辑
    /// </summary>
    public partial class LoginChangeStoreView : UserControl
    {
        public LoginChangeStoreView()
        {
            InitializeComponent();
        }
    }
}
