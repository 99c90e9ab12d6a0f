/*
 * Code-behind for the other-settings view; the constructor only loads the XAML layout.
 */
using System.Windows.Controls;

namespace Cashier.Main.Views
{
    /// <summary>
    /// OtherSettingView.xaml 的交互逻辑
    /// </summary>
    public partial class OtherSettingView : UserControl
    {
        public OtherSettingView()
        {
            InitializeComponent();
        }
    }
}
