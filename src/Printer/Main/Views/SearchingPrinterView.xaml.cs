/*
 * Code-behind for the searching printer view; it only loads the XAML-defined layout.
 */
using System.Windows.Controls;

namespace Printer.Main.Views
{
    /// <summary>
    /// SearchingPrinterView.xaml 的交互逻辑
    /// </summary>
    public partial class SearchingPrinterView : UserControl
    {
        public SearchingPrinterView()
        {
            InitializeComponent();
        }
    }
}
