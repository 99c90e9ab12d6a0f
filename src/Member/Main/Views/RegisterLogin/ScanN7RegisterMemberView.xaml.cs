/*
 * Code-behind for ScanN7RegisterMemberView that only loads its XAML; all behavior is declared in
 * markup.
 */
using System.Windows;
using System.Windows.Controls;
using Member.Main.ViewModels;
using Member.Main.ViewModels.RegisterLogin;

namespace Member.Main.Views.RegisterLogin
{
    /// <summary>
    /// ScanN7RegisterMemberView.xaml 的交互逻辑
    /// </summary>
    public partial class ScanN7RegisterMemberView : UserControl
    {
        public ScanN7RegisterMemberView()
        {
            InitializeComponent();
        }
    }
}
