/*
 * Code-behind for the no printer view; it only loads its XAML.
 */
using System.Windows.Controls;

namespace Printer.Main.Views;

/// <summary>
/// NoPrinterView.xaml 的交互逻辑
/// </summary>
public partial class NoPrinterView : UserControl
{
    public NoPrinterView()
    {
        InitializeComponent();
    }
}
