/*
 * Code-behind for the barcode edit view; it does nothing beyond loading its XAML.
 */
using System.Windows.Controls;

namespace Scales.Main.View.BarCodeScale;

/// <summary>
/// BarCodeEditView.xaml 的交互逻辑
/// </summary>
public partial class BarCodeEditView : UserControl
{
    public BarCodeEditView()
    {
        InitializeComponent();
    }
}
