/*
 * Code-behind for an offline login form that moves the account combo box's dropdown once the
 * control has loaded and blocks clipboard commands on its password box.
 */
using Cashier.Common.Util;
using Cashier.UI;
using System.Security.Cryptography.X509Certificates;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;

namespace Cashier.Main.Views
{
    /// <summary>
    /// LoginOfflineView.xaml 的交互逻辑
    /// </summary>
    public partial class LoginOfflineView : UserControl
    {
        public LoginOfflineView()
        {
            InitializeComponent();
            this.Loaded += LoginOfflineView_Loaded;
        }
        private void LoginOfflineView_Loaded(object sender, RoutedEventArgs e)
        {
            // The PART_Popup template part is reachable only after the template is applied, so the
            // lookup waits for Loaded. If the part is found, the dropdown opens 4 units lower; if
            // not, the popup keeps its default offset.
            var popup = UiComponentHelper.FindVisualChildItem<Popup>(cmb, "PART_Popup");
            if (popup != null)
            {
                popup.VerticalOffset = 4;
            }
        }

        private void MyPasswordBox_PreviewCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            if (e.Command == ApplicationCommands.Cut || e.Command == ApplicationCommands.Copy || e.Command == ApplicationCommands.Paste)
            {
                e.CanExecute = false;
                e.Handled = true;
            }
        }
    }
}
