/*
 * Code-behind for the add-barcode-scale view; it only loads the component tree defined in XAML.
 */
using System.Windows;
using System.Windows.Controls;

namespace Scales.Main.View.BarCodeScale;

/// <summary>
/// AddBarcodeScaleView.xaml 的交互逻辑
/// </summary>
public partial class AddBarcodeScaleView : UserControl
{
    public AddBarcodeScaleView()
    {
        InitializeComponent();
    }
}
