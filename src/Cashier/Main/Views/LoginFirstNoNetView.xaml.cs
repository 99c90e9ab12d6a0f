/*
 * A user control with a button that minimizes the main window and opens the Windows Network
 * Connections panel (control.exe with ncpa.cpl), so the network settings can be changed.
 */
using System.Diagnostics;
using System.Windows;
using System.Windows.Controls;

namespace Cashier.Main.Views
{
    /// <summary>
    /// LoginFirstNoNetView.xaml 的交互逻辑
    /// </summary>
    public partial class LoginFirstNoNetView : UserControl
    {
        public LoginFirstNoNetView()
        {
            InitializeComponent();
        }

        private void Button_Click(object sender, RoutedEventArgs e)
        {
            Application.Current.MainWindow.WindowState = System.Windows.WindowState.Minimized;
            Process.Start("control.exe", "ncpa.cpl");
        }
    }
}
