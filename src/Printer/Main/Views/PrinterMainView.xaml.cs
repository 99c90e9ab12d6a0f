/*
 * Code-behind for the printer main view; it only loads the XAML-defined layout.
 */
using System.Windows.Controls;

namespace Printer.Main.Views
{
    /// <summary>
    /// PrinterMainView.xaml 的交互逻辑
    /// </summary>
    public partial class PrinterMainView
    {
        public PrinterMainView()
        {
            InitializeComponent();
        }
    }
}
