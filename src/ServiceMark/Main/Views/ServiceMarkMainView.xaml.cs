/*
 * Code-behind for a WPF user control whose constructor only loads its XAML layout.
 */
using System.Windows.Controls;

namespace ServiceMark.Main.Views
{
    /// <summary>
    /// ServiceMarkMainView.xaml 的交互逻辑
    /// </summary>
    public partial class ServiceMarkMainView : System.Windows.Controls.UserControl
    {
        public ServiceMarkMainView()
        {
            InitializeComponent();
        }
    }
}
