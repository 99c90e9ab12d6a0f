/*
 * Code-behind for the password-setting view; the constructor only calls InitializeComponent,
 * leaving all behavior to the XAML markup.
 */
using Cashier.Main.ViewModels;
using Cashier.Main.Views;
using Cashier.UI.Common;
using Cashier.UI.Controls;
using HandyControl.Controls;
using System.Windows;
using System.Windows.Controls;

namespace Cashier.Main.Views
{
    /// <summary>
    /// SetPwdView.xaml 的交互逻辑
    /// </summary>
    public partial class SetPwdView : UserControl
    {
        public SetPwdView()
        {
            InitializeComponent();
        }
    }
}
