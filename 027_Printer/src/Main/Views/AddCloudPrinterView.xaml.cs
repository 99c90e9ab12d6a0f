using System.Windows.Controls;

namespace Printer.Main.Views;

/// <inheritdoc />
/// <summary>
/// AddCloudPrinterView.xaml 的交互逻辑
/// </summary>
public partial class AddCloudPrinterView : UserControl
{
    public AddCloudPrinterView()
    {
        InitializeComponent();
    }
}
