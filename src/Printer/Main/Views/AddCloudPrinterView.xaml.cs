using System.Windows.Controls;
using System.Windows.Input;
using Printer.Main.ViewModels;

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

    /// <summary>
    /// Hands the key press to the view model's TextBoxKeyDownCommand, which reads the key from it.
    /// </summary>
    private void CloudSn_KeyDown(object sender, KeyEventArgs e)
    {
        (DataContext as AddCloudPrinterViewModel)?.TextBoxKeyDownCommand.Execute(e);
    }
}
