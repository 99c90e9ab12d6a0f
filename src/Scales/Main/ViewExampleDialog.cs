/*
 * Window code-behind for an example dialog. Both the close handler and the cancel handler just
 * close the window, and neither sets a DialogResult.
 */
using Infrastructure.NotifyBase;
using Shared.Util.Helper;
using System.Windows;
using System.Windows.Controls;
namespace Scales.Main
{
    public partial class ViewExampleDialog : Window
    {
        public ViewExampleDialog()
        {
            InitializeComponent();
        }

        private void btnClose_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        private void Cancel_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

    }


}
