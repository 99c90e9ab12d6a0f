/*
 * Code-behind for the printer view; it only loads the XAML-defined layout.
 */
using System.Windows.Controls;

namespace Printer.Main.Views
{
    /// <summary>
    /// PrinterView.xaml 的交互逻辑
    /// </summary>
    public partial class PrinterView : UserControl
    {
        public PrinterView()
        {
            InitializeComponent();
        }
    }
}
