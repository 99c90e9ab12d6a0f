/*
 * Code-behind for the barcode main view; its grid handler marks left clicks handled so they stop
 * bubbling to parent elements.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Scales.Main.View.BarCodeScale;

/// <summary>
/// BarcodeMainView.xaml 的交互逻辑
/// </summary>
public partial class BarcodeMainView : UserControl
{
    public BarcodeMainView()
    {
        InitializeComponent();
    }

    private void Grid_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
    {
        e.Handled = true;
    }
}
