/*
 * Code-behind for the send-product view; marking grid left clicks handled keeps them from bubbling
 * further up.
 */
using System.Windows.Controls;
using System.Windows.Input;

namespace Scales.Main.View.BarCodeScale;

/// <summary>
/// SendProductView.xaml 的交互逻辑
/// </summary>
public partial class SendProductView : UserControl
{
    public SendProductView()
    {
        InitializeComponent();
    }

    private void grid_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
    {
        e.Handled = true;
    }
}
