using System.Windows.Controls;

namespace Printer.Main.Views
{
    /// <summary>
    /// AddBluetoothPrinterView.xaml 的交互逻辑
    /// </summary>
    public partial class AddBluetoothPrinterView : UserControl
    {
        public AddBluetoothPrinterView()
        {
            InitializeComponent();
        }
    }
}
