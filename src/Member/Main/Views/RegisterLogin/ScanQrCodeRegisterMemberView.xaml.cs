/*
 * Code-behind with no logic of its own: the constructor loads the XAML, and everything else is
 * declared in markup.
 */
using System.Windows;
using System.Windows.Controls;
using Member.Main.ViewModels;
using Member.Main.ViewModels.RegisterLogin;

namespace Member.Main.Views.RegisterLogin
{
    /// <summary>
    /// ScanQrCodeRegisterMemberView.xaml 的交互逻辑
    /// </summary>
    public partial class ScanQrCodeRegisterMemberView : UserControl
    {
        public ScanQrCodeRegisterMemberView()
        {
            InitializeComponent();
        }
    }
}
