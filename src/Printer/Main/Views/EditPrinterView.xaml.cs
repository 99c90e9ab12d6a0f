/*
 * Code-behind for the edit printer view; it only loads the XAML-defined layout.
 */
using System.Windows.Controls;

namespace Printer.Main.Views
{
    /// <summary>
    /// EditPrinterView.xaml 的交互逻辑
    /// </summary>
    public partial class EditPrinterView : UserControl
    {
        public EditPrinterView()
        {
            InitializeComponent();
        }
    }
}
