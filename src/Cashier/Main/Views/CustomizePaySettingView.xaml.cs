/*
 * Code-behind for CustomizePaySettingView that only loads its XAML layout and adds no logic of its
 * own.
 */
using Cashier.Common;
using Cashier.UI.Controls.TButton;
using Prism.Events;
using Prism.Ioc;
using System.Runtime;
using System.Windows;

namespace Cashier.Main.Views
{
    /// <summary>
    /// CustomizePaySettingView.xaml 的交互逻辑
    /// </summary>
    public partial class CustomizePaySettingView : System.Windows.Controls.UserControl
    {
        public CustomizePaySettingView()
        {
            InitializeComponent();
        }
    }
}
