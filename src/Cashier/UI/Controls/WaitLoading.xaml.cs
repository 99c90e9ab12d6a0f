/*
 * Code-behind for the loading user control; it only loads its XAML.
 */
using System.Windows.Controls;

namespace Cashier.UI.Controls
{
    public partial class WaitLoading : UserControl
    {
        public WaitLoading()
        {
            InitializeComponent();
        }
    }
}
