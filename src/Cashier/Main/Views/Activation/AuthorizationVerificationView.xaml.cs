/*
 * Code-behind for the authorization verification view; the constructor only loads the XAML, and no
 * other logic lives here.
 */
using Cashier.Main.ViewModels.Activation;
using System.Windows.Controls;

namespace Cashier.Main.Views.Activation
{
    /// <summary>
    /// AuthorizationVerificationView.xaml 的交互逻辑
    /// </summary>
    public partial class AuthorizationVerificationView : UserControl
    {
        public AuthorizationVerificationView()
        {
            InitializeComponent();
        }
    }
}
