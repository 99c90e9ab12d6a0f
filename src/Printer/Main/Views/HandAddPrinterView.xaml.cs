/*
 * Code-behind for the hand add printer view; it only loads the XAML-defined layout.
 */
using System.Windows.Controls;

namespace Printer.Main.Views
{
    /// <summary>
    /// HandAddPrinterView.xaml 的交互逻辑
    /// </summary>
    public partial class HandAddPrinterView : UserControl
    {
        public HandAddPrinterView()
        {
            InitializeComponent();
        }
    }
}
