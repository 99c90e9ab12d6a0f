/*
 * Code-behind for the USB printer add view; it only loads the XAML-defined layout.
 */
using System.Windows.Controls;

namespace Printer.Main.Views
{
    /// <summary>
    /// AddUsbPrinterView.xaml 的交互逻辑
    /// </summary>
    public partial class AddUSBPrinterView : UserControl
    {
        public AddUSBPrinterView()
        {
            InitializeComponent();
        }
    }
}
