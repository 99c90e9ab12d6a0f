/*
 * Code-behind for the network printer add view; it only loads the XAML-defined layout.
 */
using System.Windows.Controls;

namespace Printer.Main.Views
{
    /// <summary>
    /// AddNetWorkPrinterView.xaml 的交互逻辑
    /// </summary>
    public partial class AddNetWorkPrinterView : UserControl
    {
        public AddNetWorkPrinterView()
        {
            InitializeComponent();
        }
    }
}
