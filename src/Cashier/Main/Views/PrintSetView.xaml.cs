/*
 * Code-behind for the print settings view; construction only runs InitializeComponent to build the
 * XAML layout.
 */
using System.Windows.Controls;

namespace Cashier.Main.Views
{
    /// <summary>
    /// PrintSetView.xaml 的交互逻辑
    /// </summary>
    public partial class PrintSetView : UserControl
    {
        public PrintSetView()
        {
            InitializeComponent();
        }
    }
}
