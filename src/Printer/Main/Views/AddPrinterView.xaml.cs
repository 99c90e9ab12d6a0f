/*
 * Code-behind for the add printer view; it only loads the XAML-defined layout.
 */
using System.Windows.Controls;

namespace Printer.Main.Views
{
    /// <summary>
    /// AddPrinterView.xaml 的交互逻辑
    /// </summary>
    public partial class AddPrinterView : UserControl
    {
        public AddPrinterView()
        {
            InitializeComponent();
        }
    }
}
