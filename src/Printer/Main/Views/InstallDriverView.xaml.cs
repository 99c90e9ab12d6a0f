/*
 * Code-behind for the install driver view; it only loads the XAML-defined layout.
 */
using System.Windows.Controls;

namespace Printer.Main.Views
{
    /// <summary>
    /// InstallDriverView.xaml 的交互逻辑
    /// </summary>
    public partial class InstallDriverView : UserControl
    {
        public InstallDriverView()
        {
            InitializeComponent();
        }
    }
}
