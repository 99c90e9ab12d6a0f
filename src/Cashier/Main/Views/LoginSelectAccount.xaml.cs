/*
 * Code-behind for an account selection view whose constructor only loads its XAML, with no logic
 * of its own.
 */
using System.Windows.Controls;

namespace Cashier.Main.Views
{
    /// <summary>
    /// LoginSelectAccount.xaml 的交互逻辑
    /// </summary>
    public partial class LoginSelectAccount : UserControl
    {
        public LoginSelectAccount()
        {
            InitializeComponent();
        }
    }
}
