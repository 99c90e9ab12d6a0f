/*
 * Code-behind for a WPF user control whose constructor only loads its XAML layout.
 */
using System.Windows;
using System.Windows.Controls;

namespace ServiceMark.Main.Views
{
    /// <summary>
    /// SMPayResultView.xaml 的交互逻辑
    /// </summary>
    public partial class SMPayResultView : System.Windows.Controls.UserControl
    {
        public SMPayResultView()
        {
            InitializeComponent();
        }
    }
}
